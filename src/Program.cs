using System;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Obsalin
{
    public static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new FrmEvdaVan(NewSession()));
        }

        /// <summary>
        /// A session on the saved settings when the settings file exists, else on the defaults.
        /// </summary>
        public static AppSession NewSession()
        {
            var file = DataFile("EvdaVan", true);
            var cfg = File.Exists(file) ? JsonConvert.DeserializeObject<AppSettings>(File.ReadAllText(file)) : new AppSettings();
            return new AppSession("EvdaVan", "EvdaVan", cfg);
        }

        /// <summary>
        /// The settings file, or else the session file, of the session with this code.
        /// </summary>
        public static string DataFile(string code, bool settings)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, code + (settings ? ".settings.json" : ".session.json"));
        }
    }
}
