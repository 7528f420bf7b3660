/*
 * A settings dialog that shows the session's AppSettings in two tabs of controls and writes edits
 * straight back into Session.Cfg. Load fills every control through SetCfg and only then sets
 * SdhInit, so the text-change events raised while filling are not written back. After that, each
 * edit to any of the nine shared text boxes copies all of them into the config. Reset fills the
 * controls from a fresh AppSettings, and those change events then push the default values into the
 * session. The phone-initial box and the format list also rebuild an example label through
 * SetFilterPhoneInitial.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    public partial class FrmEvdaVanSetting : UIEditForm
    {
        /// <summary>
        /// Settings source and target; every handler reads or writes Session.Cfg directly rather
        /// than a copy.
        /// </summary>
        AppSession Session;
        /// <summary>
        /// Stays false until Load has filled the controls; the text-box handlers check it, while
        /// the phone-format and checkbox handlers write to the config without checking it.
        /// </summary>
        bool SdhInit = false;

        private System.ComponentModel.IContainer components = null;
        private UITabControl Tab1;
        private TabPage TabOptions;
        private TabPage TabFilters;
        private UITextBox FilterUrls;
        private UILabel LblFilterUrls;
        private UILabel LblSecond1;
        private UITextBox IntervalListMin;
        private UILabel LblIntervalList;
        private UILabel uiLabel11;
        private UITextBox IntervalListMax;
        private UILabel uiLabel7;
        private UITextBox IntervalNextPageMax;
        private UILabel LblSecond2;
        private UITextBox IntervalNextPageMin;
        private UILabel LblIntervalNextPage;
        private UILabel uiLabel1;
        private UITextBox IntervalDetailMax;
        private UILabel LblSecond3;
        private UITextBox IntervalDetailMin;
        private UILabel LblIntervalDetail;
        private UISymbolButton BtnReset;
        private UITextBox Password;
        private UILabel LblPassword;
        private UITextBox Username;
        private UILabel LblUsername;
        private UILabel LblLogin;
        private UILabel LblInterval;
        private UILabel LblOptions;
        private UICheckBox IsSaveOnlyHasPhone;
        private UILabel FilterPhoneInitialInfo;
        private UITextBox FilterPhoneInitial;
        private UILabel LblPhoneFormat;
        private UILabel LblFilterPhoneInitial;
        private UIComboBox PhoneFormat;

        /// <summary>
        /// Builds both tabs by absolute position and wires the events; the nine boxes in the loop
        /// all share Cfg_TextChanged, so an edit to any one of them rewrites every field those
        /// boxes feed.
        /// </summary>
        private void InitializeComponent()
        {
            Tab1 = new UITabControl { Dock = DockStyle.Fill };
            TabOptions = new TabPage();
            TabFilters = new TabPage();
            Tab1.TabPages.AddRange(new[] { TabOptions, TabFilters });
            LblLogin = Put(TabOptions, new UILabel(), 10, 10, 300);
            LblUsername = Put(TabOptions, new UILabel(), 10, 40);
            Username = Put(TabOptions, new UITextBox(), 120, 40, 200);
            LblPassword = Put(TabOptions, new UILabel(), 10, 70);
            Password = Put(TabOptions, new UITextBox { UseSystemPasswordChar = true }, 120, 70, 200);
            LblOptions = Put(TabOptions, new UILabel(), 10, 110, 300);
            IsSaveOnlyHasPhone = Put(TabOptions, new UICheckBox(), 10, 140, 300);
            LblInterval = Put(TabOptions, new UILabel(), 10, 180, 300);
            LblIntervalList = Put(TabOptions, new UILabel(), 10, 210);
            IntervalListMin = Put(TabOptions, new UITextBox(), 120, 210, 50);
            uiLabel11 = Put(TabOptions, new UILabel { Text = "-" }, 175, 210, 15);
            IntervalListMax = Put(TabOptions, new UITextBox(), 195, 210, 50);
            LblSecond1 = Put(TabOptions, new UILabel(), 250, 210);
            LblIntervalNextPage = Put(TabOptions, new UILabel(), 10, 240);
            IntervalNextPageMin = Put(TabOptions, new UITextBox(), 120, 240, 50);
            uiLabel7 = Put(TabOptions, new UILabel { Text = "-" }, 175, 240, 15);
            IntervalNextPageMax = Put(TabOptions, new UITextBox(), 195, 240, 50);
            LblSecond2 = Put(TabOptions, new UILabel(), 250, 240);
            LblIntervalDetail = Put(TabOptions, new UILabel(), 10, 270);
            IntervalDetailMin = Put(TabOptions, new UITextBox(), 120, 270, 50);
            uiLabel1 = Put(TabOptions, new UILabel { Text = "-" }, 175, 270, 15);
            IntervalDetailMax = Put(TabOptions, new UITextBox(), 195, 270, 50);
            LblSecond3 = Put(TabOptions, new UILabel(), 250, 270);
            BtnReset = Put(TabOptions, new UISymbolButton(), 10, 310, 120);
            LblPhoneFormat = Put(TabFilters, new UILabel { Text = "Phone format" }, 10, 10);
            PhoneFormat = Put(TabFilters, new UIComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 120, 10, 200);
            PhoneFormat.Items.AddRange(new object[] { "9999999999", "99999 99999", "+91 99999 99999" });
            LblFilterPhoneInitial = Put(TabFilters, new UILabel { Text = "Phone initial" }, 10, 40);
            FilterPhoneInitial = Put(TabFilters, new UITextBox(), 120, 40, 200);
            FilterPhoneInitialInfo = Put(TabFilters, new UILabel(), 10, 70, 400);
            LblFilterUrls = Put(TabFilters, new UILabel(), 10, 100, 300);
            FilterUrls = Put(TabFilters, new UITextBox { Multiline = true }, 10, 130, 400);
            FilterUrls.Height = 180;
            Controls.Add(Tab1);
            ClientSize = new System.Drawing.Size(440, 380);
            Load += FrmEvdaVanSetting_Load;
            PhoneFormat.SelectedIndexChanged += PhoneFormat_SelectedIndexChanged;
            BtnReset.Click += BtnReset_Click;
            IsSaveOnlyHasPhone.CheckedChanged += IsSaveOnlyHasPhone_CheckedChanged;
            FilterPhoneInitial.TextChanged += FilterPhoneInitial_TextChanged;
            foreach (var box in new[] { Username, Password, IntervalListMin, IntervalListMax, IntervalNextPageMin,
                IntervalNextPageMax, IntervalDetailMin, IntervalDetailMax, FilterUrls })
                box.TextChanged += Cfg_TextChanged;
        }

        /// <summary>
        /// Sets the control's bounds at the given point with the given width (default 100) and a
        /// fixed height of 23, then adds it to the parent and returns it so the field can be
        /// assigned in one line.
        /// </summary>
        private static T Put<T>(Control parent, T control, int x, int y, int width = 100) where T : Control
        {
            control.SetBounds(x, y, width, 23);
            parent.Controls.Add(control);
            return control;
        }


        /// <summary>
        /// InitializeComponent must run first because every line after it uses the controls it
        /// creates; the form is then added to App.TranslateForms and its texts are set at once.
        /// </summary>
        public FrmEvdaVanSetting(AppSession session)
        {
            InitializeComponent();

            Session = session;

            TabOptions.BackColor = this.BackColor;
            TabFilters.BackColor = this.BackColor;
            App.TranslateForms.Add(this);
            TranslateForm();
        }

        /// <summary>
        /// Stores the shown text, which is empty when no item is selected; the example label is
        /// refreshed only after Load.
        /// </summary>
        private void PhoneFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            Session.Cfg.PhoneFormat = PhoneFormat.Text;
            if(SdhInit) SetFilterPhoneInitial();
        }


        /// <summary>
        /// The order matters: with SdhInit still false, SetCfg's text writes are not copied back,
        /// and the example label is built once afterwards.
        /// </summary>
        private void FrmEvdaVanSetting_Load(object sender, EventArgs e)
        {
            SetCfg(Session.Cfg);
            SdhInit = true;

            SetFilterPhoneInitial();
        }

        private void BtnReset_Click(object sender, EventArgs e)
        {
            // SdhInit is already true here, so the change events raised by SetCfg carry the
            // default values into Session.Cfg.
            var cfg = new AppSettings();
            SetCfg(cfg);
        }

        private void IsSaveOnlyHasPhone_CheckedChanged(object sender, EventArgs e)
        {
            Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
        }

        private void FilterPhoneInitial_TextChanged(object sender, EventArgs e)
        {
            if (SdhInit) SetFilterPhoneInitial();
        }

        /// <summary>
        /// Once loaded, an edit goes into the session's settings; an interval only when it is a whole number.
        /// </summary>
        private void Cfg_TextChanged(object sender, EventArgs e)
        {
            if (!SdhInit) return;
            var cfg = Session.Cfg;
            cfg.Username = Username.Text;
            // An empty box stores an empty password; any other text is stored encrypted, and
            // SetCfg reverses this with the same key call.
            cfg.Password = Password.Text == "" ? "" : Password.Text.EncryptRSA("obsalin".SERT(1825519865));
            cfg.FilterUrls = FilterUrls.Text;
            cfg.IntervalListMin = ToInt(IntervalListMin, cfg.IntervalListMin);
            cfg.IntervalListMax = ToInt(IntervalListMax, cfg.IntervalListMax);
            cfg.IntervalNextPageMin = ToInt(IntervalNextPageMin, cfg.IntervalNextPageMin);
            cfg.IntervalNextPageMax = ToInt(IntervalNextPageMax, cfg.IntervalNextPageMax);
            cfg.IntervalDetailMin = ToInt(IntervalDetailMin, cfg.IntervalDetailMin);
            cfg.IntervalDetailMax = ToInt(IntervalDetailMax, cfg.IntervalDetailMax);
        }

        /// <summary>
        /// Falls back to the stored value when the text is not a whole number, so "12" gives 12,
        /// while "abc" or an empty box keeps the old value, e.g. 5.
        /// </summary>
        private static int ToInt(UITextBox box, int old)
        {
            int value;
            return int.TryParse(box.Text, out value) ? value : old;
        }







        public void SetCfg(AppSettings cfg)
        {
            Username.Text = cfg.Username;
            // Clearing first means a stored empty password leaves the box blank instead of keeping
            // earlier text.
            Password.Text = "";
            FilterPhoneInitial.Text = cfg.FilterPhoneInitial;

            // FindStringExact returns -1 when the stored format is not one of the three items,
            // which clears the selection.
            PhoneFormat.SelectedIndex = PhoneFormat.FindStringExact(cfg.PhoneFormat);

            if (!string.IsNullOrEmpty(cfg.Password)) Password.Text = cfg.Password.DecryptRSA("obsalin".SERT(1825519865));

            IsSaveOnlyHasPhone.Checked = cfg.IsSaveOnlyHasPhone;
            IntervalListMin.Text = cfg.IntervalListMin.ToString();
            IntervalListMax.Text = cfg.IntervalListMax.ToString();
            IntervalNextPageMin.Text = cfg.IntervalNextPageMin.ToString();
            IntervalNextPageMax.Text = cfg.IntervalNextPageMax.ToString(); 
            IntervalDetailMin.Text = cfg.IntervalDetailMin.ToString();
            IntervalDetailMax.Text = cfg.IntervalDetailMax.ToString();
            FilterUrls.Text = cfg.FilterUrls;
        }


        /// <summary>
        /// Pulls every caption from the current TranslationTexts; the phone-format and
        /// phone-initial labels keep the fixed English text set in InitializeComponent.
        /// </summary>
        public void TranslateForm()
        {
            var t = BaseConfig<TranslationTexts>.Current;
            Text = t.Options;
            TabOptions.Text = t.Options;
            TabFilters.Text = t.Filters;
            LblLogin.Text = t.Login;
            LblUsername.Text = t.Username;
            LblPassword.Text = t.Password;
            LblOptions.Text = t.Options;
            IsSaveOnlyHasPhone.Text = t.IsSaveOnlyHasPhone;
            LblInterval.Text = t.Interval;
            LblIntervalList.Text = t.GetList;
            LblIntervalNextPage.Text = t.NextPage;
            LblIntervalDetail.Text = t.GetDetail;
            LblSecond1.Text = t.Seconds;
            LblSecond2.Text = t.Seconds;
            LblSecond3.Text = t.Seconds;
            LblFilterUrls.Text = t.FilterBlockedUrls;
            BtnReset.Text = t.ResetDefault;
        }


        /// <summary>
        /// Cleans the initials text and stores it in the config, then, when both a format and
        /// initials are present, joins one example per split initial (prefix taken from the format
        /// text) into the info label.
        /// </summary>
        public void SetFilterPhoneInitial()
        {
            string examples = "".SERT(1134834853);
            try
            {
                FilterPhoneInitial.Text = FilterPhoneInitial.Text.Replace("1".SERT(1008336918), "");
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;

                if(!string.IsNullOrEmpty(PhoneFormat.Text) && !string.IsNullOrEmpty(FilterPhoneInitial.Text) )
                {
                    var prefix = StringHelper.GetBetween(PhoneFormat.Text, "覻".SERT(1980795283), "⧀".SERT(483666409));
                    if (!string.IsNullOrEmpty(FilterPhoneInitial.Text))
                    {
                        var initials = FilterPhoneInitial.Text.Split("䥡".SERT(243091802), StringSplitOptions.None);
                        List<string> list = new List<string>();
                        foreach (var initial in initials)
                        {
                            list.Add(prefix + initial + "梁梁".SERT(1827862786));
                        }
                        examples = string.Join("\uE974\uE978".SERT(1896212824), list);
                    }
                }
            }
            catch(Exception ex)
            {
                // Any failure is only logged; the label below is still set, using whatever
                // examples text was built before the failure.
                App.Debug("错误：".SERT(258359406) + ex.Message, "".SERT(1861240030));
            }
            FilterPhoneInitialInfo.Text = examples + "䘖䘘".SERT(1503675960) + BaseConfig<TranslationTexts>.Current.PhoneInitial;

        }

        /// <summary>
        /// Disposes the designer container when present, then lets the base form release its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
