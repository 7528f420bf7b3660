/*
 * A WinForms form that gathers user ids from a paged JSON list endpoint, then fetches each user's
 * details and keeps those that pass the phone filters as leads, which can be exported to Excel.
 * All run state lives in the shared AppSession. The process button pages the list first, then
 * UpdateButtonStates may start the unawaited detail loop. Clicking the button again during that
 * loop clears IsProcessing, which ends the loop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Linq;
using System.Windows.Forms;
using Sunny.UI;
using Newtonsoft.Json;
using Obsalin.Shared;
using Newtonsoft.Json.Linq;
using Microsoft.Web.WebView2.Core;
using System.Xml.XPath;
using Z.ExtensionMethods;
using MiniExcelLibs;

namespace Obsalin
{
	public partial class FrmEvdaVan : FrmWithCallBack
	{
		/// <summary>
		/// Holds the flags, targets, seen ids, counters and settings shared by every method here.
		/// </summary>
		AppSession Session;
		string SiteUrl = ConfigurationManager.AppSettings["SiteUrl"];
		/// <summary>
		/// Supplies the random delay lengths used by Wait.
		/// </summary>
		readonly Random Rnd = new Random();

		public FrmEvdaVan(AppSession session)
		{
			InitializeComponent();
			Session = session;
			LimitResults.Value = Session.TargetLimit;
		}

		private async void BtnProses_Click(object sender, EventArgs e)
		{
			// Clearing IsProcessing makes GetDetail stop before its next request, and hiding the
			// indicator ends any pending Wait.
			if (Session.IsProcessing)
			{
				Session.IsProcessing = false;
				HideWaitingIndicator();
				return;
			}
			Session.Category = Category.Text;
			Session.TargetLimit = (int)LimitResults.Value;
			// Targets and the page restart, but ListIds is kept, so ids seen in earlier runs are
			// skipped.
			Session.Targets = new List<LeadTarget>();
			Session.Page = 1;
			Session.IsStopScroll = false;
			BtnProses.Enabled = false;
			await GetList();
			UpdateButtonStates();
		}

		private void BtnOtherOptions_Click(object sender, EventArgs e)
		{
			using (var form = new FrmEvdaVanSetting(Session)) form.ShowDialog(this);
			SaveSession(true);
			ApplyFilterUrls();
		}

		private void BtnExportToExcel_Click(object sender, EventArgs e)
		{
			using (var dialog = new SaveFileDialog { Filter = "Excel|*.xlsx", FileName = Session.Code + ".xlsx" })
				if (dialog.ShowDialog(this) == DialogResult.OK) ExportToExcel(dialog.FileName);
		}

		private void ExportToExcel(string file)
		{
			MiniExcel.SaveAs(file, Result.Datas, overwriteFile: true);
		}

		private async Task GetList()
		{
			var cfg = Session.Cfg;
			// Paging ends on the stop flag, on reaching the limit, on an empty page, or on a
			// request or parse failure.
			while (!Session.IsStopScroll && Session.Targets.Count < Session.TargetLimit)
			{
				if (Session.Page == 1) await Wait(cfg.IntervalListMin, cfg.IntervalListMax);
				else await Wait(cfg.IntervalNextPageMin, cfg.IntervalNextPageMax);
				JArray items;
				try
				{
					// The category is URL-escaped, and the JSON object's "data" member is read as
					// the item array.
					items = (JArray)JObject.Parse(await Get("/api/items?category=" + Uri.EscapeDataString(Session.Category) + "&page=" + Session.Page))["data"];
				}
				catch (Exception ex)
				{
					// On failure the ids already gathered are kept and paging stops.
					AddLog(ex);
					break;
				}
				if (items.Count == 0) break;
				foreach (var item in items)
				{
					var id = (string)item["user_id"];
					// Skips instead of breaking, so duplicates are dropped. With a limit of 10, 8
					// targets and a page of 5 new ids, only 2 are added.
					if (Session.Targets.Count == Session.TargetLimit || Session.ListIds.Contains(id)) continue;
					Session.ListIds.Add(id);
					Session.Targets.Add(new LeadTarget { Id = id });
				}
				Session.Page++;
			}
		}

		private async void GetDetail()
		{
			Session.SetData(Result.Datas, Session.Logs);
			Progres.Value = 0;
			Progres.Maximum = Session.Targets.Count;
			var cfg = Session.Cfg;
			foreach (var target in Session.Targets)
			{
				// The flag is checked again after the wait, so a stop pressed during the delay
				// prevents the request.
				if (Session.IsProcessing) await Wait(cfg.IntervalDetailMin, cfg.IntervalDetailMax);
				if (!Session.IsProcessing) break;
				try
				{
					var data = JsonConvert.DeserializeObject<EvdaVanUser>(await Get("/api/users/" + target.Id)).data;
					var address = data.showroom_address ?? new EvdaVanShowroomAddress();
					var phone = data.phone ?? "";
					// && binds tighter than ||, so a user is ignored when the only-with-phone
					// setting is on and the phone is empty, or when a prefix list is set and the
					// phone starts with none of its prefixes.
					if (cfg.IsSaveOnlyHasPhone && phone == "" || !string.IsNullOrEmpty(cfg.FilterPhoneInitial)
						&& !cfg.FilterPhoneInitial.Split("䥡".SERT(243091802), StringSplitOptions.None).Any(phone.StartsWith))
					{
						Session.JmlIgnored++;
					}
					else
					{
						Result.Datas.Add(new Lead { Id = data.id, Name = data.name, Phone = data.phone, Pincode = address.Pincode,
							AddressLine1 = address.addressLine1, AddressLine2 = address.addressLine2, Locality = address.locality,
							City = address.city, State = address.state, Latitude = address.latitude, Longitude = address.longitude });
						Result.ShowDatas();
						Session.JmlInsert++;
					}
				}
				catch (Exception ex)
				{
					// A failed user is logged and still advances the progress bar.
					AddLog(ex);
				}
				IncreaseProgressValue();
			}
			ResetUiAfterRun();
		}

		/// <summary>
		/// Waits a random whole number of seconds from min to max, until TimerWaiting ends the wait.
		/// </summary>
		private async Task Wait(int min, int max)
		{
			// Random.Next excludes its upper bound, so max + 1 makes max reachable. With min 2 and
			// max 5, the wait is 2 to 5 seconds.
			var seconds = Rnd.Next(min, max + 1);
			// A zero delay returns at once without starting the timer.
			if (seconds == 0) return;
			TimerWaiting.Interval = seconds * 1000;
			Waiting.Visible = true;
			TimerWaiting.Start();
			while (Waiting.Visible) await Task.Delay(100);
		}

		private async Task<string> Get(string path)
		{
			// Each call uses a new WebClient that decodes as UTF-8, with the path appended to
			// SiteUrl from the app settings.
			using (var web = new WebClient { Encoding = Encoding.UTF8 }) return await web.DownloadStringTaskAsync(SiteUrl + path);
		}

		private void AddLog(Exception ex)
		{
			Session.Logs.Add(new Log { Time = DateTime.Now, Message = ex.Message });
			App.Debug(ex.Message, Session.Code);
		}

		/// <summary>
		/// Writes the settings alone to the settings file, or else the whole session to the session file.
		/// </summary>
		private void SaveSession(bool settingsOnly)
		{
			// The object cast gives both branches of the conditional one type.
			var data = settingsOnly ? (object)Session.Cfg : Session;
			File.WriteAllText(Program.DataFile(Session.Code, settingsOnly), JsonConvert.SerializeObject(data, Formatting.Indented));
		}

		#region Methods
		private void UpdateButtonStates()
		{
			BtnContinue.Visible = false;
			// This branch starts the detail phase. It locks the inputs, and it sets IsStopScroll
			// so paging cannot resume. It also sets IsProcessing, so the next click stops the run.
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
				// Each separated entry is handed to the browser filter for every resource context.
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
			// Export is offered only when at least one lead was kept.
			BtnExportToExcel.Visible =Result.Datas.Count>0;
			timerSaveSetting.Enabled = timerSaveToDb.Enabled = false;
			Session.LastUpdate = DateTime.UtcNow;
			// The whole session, including the UTC stamp, is saved after every run.
			SaveSession(false);
		}
		private void IncreaseProgressValue()
		{
			// Progres.Maximum equals the target count, and each target adds one, including failed
			// or ignored ones.
			Progres.Value++;
		}
		#endregion
	}
}
