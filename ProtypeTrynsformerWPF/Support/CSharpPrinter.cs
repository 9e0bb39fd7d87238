using PrototypeGUIElements;
using System;
using System.IO;
using System.Xml.Serialization;

namespace ProtypeTrynsformerWPF.Support
{
    // This class is responsibe for serializeing
    // Program Classes to C#
    class CSharpPrinter
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        // UI object that was recived by Reader
        public UserInterface UI { get; set; }
        // Directory of mockups
        public String Dir { get; set; }

        public void SerializePageClases()
        {
            foreach (Page current in UI.Pages)
            {
                // The page name is the mockup's full path, so the file lands beside the mockup;
                // ".bmml" is removed from the page name first.
                System.IO.File.WriteAllText(current.Name.Replace(".bmml", "") + ".xaml.cs", current.SerializeCode());
            }
        }
        public void SerializeUserControlClases()
        {
            foreach (UserControl current in UI.UserControls)
            {
                // User control files go into Dir under the control's name, and any existing file
                // is overwritten.
                System.IO.File.WriteAllText(Dir + "\\" + current.Name + ".xaml.cs", current.SerializeCode());
            }
        }
    }
}
