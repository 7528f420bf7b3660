using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Sunny.UI;
using Newtonsoft.Json;
using Obsalin.Shared;
using Newtonsoft.Json.Linq;
using Microsoft.Web.WebView2.Core;
using System.Xml.XPath;
using Z.ExtensionMethods;

namespace Obsalin
{
	public partial class FrmEvdaVan : FrmWithCallBack
	{
		#region Methods
		private void UpdateButtonStates()
		{
			BtnContinue.Visible = false;
			if (Session.LastProcess == Module1.SERT("", 1893237878))
			{
				Category.Enabled = LimitResults.Enabled = SaveToList.Enabled = BtnOtherOptions.Enabled = BtnActions.Enabled = false;
				Progres.Visible = true;
				BtnExportToExcel.Visible = false;
				Session.IsProcessing = Session.IsStopScroll = true;
				BtnProses.Text = BaseConfig<TranslationTexts>.Current.Stop;
				BtnProses.Enabled = timerSaveSetting.Enabled = timerSaveToDb.Enabled = true;
				GetDetail();
			}
		}


		private void HideWaitingIndicator()
		{
			TimerWaiting.Stop();
			Waiting.Visible = false;
		}
		private void ApplyFilterUrls()
		{
			if (!string.IsNullOrEmpty(Session.Cfg.FilterUrls))
			{
				var urls = Session.Cfg.FilterUrls.Split(Module1.SERT("㍅", 2041393977), StringSplitOptions.None);
				Browser.InitFilterUrl(urls, CoreWebView2WebResourceContext.All);
			}
		}

		private void ResetUiAfterRun()
		{
			Session.IsStopScroll = true;
			Session.IsProcessing = false;
			Category.Enabled = LimitResults.Enabled = SaveToList.Enabled = BtnAddList.Enabled = BtnRefreshList.Enabled = BtnOtherOptions.Enabled = BtnActions.Enabled = true;
			BtnProses.Text = BaseConfig<TranslationTexts>.Current.Start;
			BtnProses.Enabled = true;
			Progres.Visible =  false;
			BtnExportToExcel.Visible =Result.Datas.Count>0;
			timerSaveSetting.Enabled = timerSaveToDb.Enabled = false;
			Session.LastUpdate = DateTime.Now;
			SaveSession(false);
		}
		private void ReduceProgressValue()
		{
			Progres.Value = (Progres.Value+1);
		}
		#endregion
	}
}
