using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using Obsalin.Shared;
using Sunny.UI;

namespace Obsalin
{
	partial class FrmEvdaVan
	{
		private IContainer components;
		private UIComboBox Category, SaveToList;
		private UIIntegerUpDown LimitResults;
		private UISymbolButton BtnAddList, BtnRefreshList, BtnProses, BtnContinue, BtnOtherOptions, BtnActions, BtnExportToExcel;
		private UIProcessBar Progres;
		private UILabel Waiting;
		private Timer TimerWaiting, timerSaveSetting, timerSaveToDb;
		private WebView2 Browser;
		private ResultGrid Result;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			var t = BaseConfig<TranslationTexts>.Current;
			components = new Container();
			Category = new UIComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
			Category.Items.AddRange(new object[] { "cars", "bikes" });
			Category.SelectedIndex = 0;
			LimitResults = new UIIntegerUpDown { Minimum = 1, Maximum = 100000, Width = 70 };
			SaveToList = new UIComboBox();
			BtnAddList = new UISymbolButton { Text = "Add list" };
			BtnRefreshList = new UISymbolButton { Text = "Refresh" };
			BtnProses = new UISymbolButton { Text = t.Start };
			BtnContinue = new UISymbolButton { Text = "Continue", Visible = false };
			BtnOtherOptions = new UISymbolButton { Text = t.Options };
			BtnActions = new UISymbolButton { Text = "Actions" };
			BtnExportToExcel = new UISymbolButton { Text = "Export to Excel", Width = 110, Visible = false };
			Progres = new UIProcessBar { Visible = false };
			Waiting = new UILabel { Text = "Waiting...", Visible = false };
			TimerWaiting = new Timer(components);
			timerSaveSetting = new Timer(components) { Interval = 60000 };
			timerSaveToDb = new Timer(components) { Interval = 60000 };
			// WebView2 paints through user32, which Mono lacks: there it stays hidden.
			Browser = new WebView2 { Dock = DockStyle.Bottom, Height = 250, Visible = Type.GetType("Mono.Runtime") == null };
			Result = new ResultGrid { Dock = DockStyle.Fill, ReadOnly = true };
			var bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
			bar.Controls.AddRange(new Control[] { Category, LimitResults, SaveToList, BtnAddList, BtnRefreshList, BtnProses,
				BtnContinue, BtnOtherOptions, BtnActions, BtnExportToExcel, Progres, Waiting });
			Controls.AddRange(new Control[] { Result, Browser, bar });
			BtnProses.Click += BtnProses_Click;
			BtnOtherOptions.Click += BtnOtherOptions_Click;
			BtnExportToExcel.Click += BtnExportToExcel_Click;
			TimerWaiting.Tick += (s, e) => HideWaitingIndicator();
			timerSaveSetting.Tick += (s, e) => SaveSession(true);
			timerSaveToDb.Tick += (s, e) => SaveSession(false);
			Load += (s, e) => ApplyFilterUrls();
			ClientSize = new Size(1000, 600);
			Text = "EvdaVan";
		}
	}
}
