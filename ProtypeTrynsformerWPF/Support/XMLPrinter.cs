/*
 * Writes each page and user control in UI to a .xaml file holding its Serialize output; UI must be
 * set before either call.
 */
using System;
using System.IO;
using System.Reflection;
using log4net;

namespace ProtypeTrynsformerWPF.Support
{
    internal class XMLPrinter
    {
        public String Dir { get; set; }
        public UserInterface UI { get; set; }

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public void SerializePages()
        {
            foreach (var page in UI.Pages)
            {
                // The path is relative, so pages are written to the working directory rather than
                // Dir, and "Home.bmml" becomes "Home.xaml".
                File.WriteAllText(page.Name.Replace(".bmml", "") + ".xaml", page.Serialize());
            }
        }

        public void SerializeUserControls()
        {
            foreach (var userControl in UI.UserControls)
            {
                log.Info("Serializing User Controls");
                // Dir and the name are joined with a backslash, so "out" and "Menu" give
                // "out\Menu.xaml", and any existing file is overwritten.
                File.WriteAllText(Dir + "\\" + userControl.Name + ".xaml", userControl.Serialize());
            }
        }
    }
}
