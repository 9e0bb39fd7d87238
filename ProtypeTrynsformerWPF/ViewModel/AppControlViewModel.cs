/*
 * Drives the transformation screen. Picking a folder fills the mockup lists from its top-level
 * .bmml files, takes a .bmml file under assets as the symbol file, and gathers the assets into the
 * image lists. Starting the transformation reads all of this into one UserInterface through
 * XMLReader. That same object goes to the XAML printer and the C# printer, which write the page
 * files and user-control files. The screen state is then reset and Visibility is set to Visible.
 * The reader and both printers get the chosen folder through their Dir properties, so a folder
 * must be picked first, and the start command stays disabled until at least one mockup is found.
 */
using ProtypeTrynsformerWPF.Support;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

namespace ProtypeTrynsformerWPF.ViewModel
{
    class AppControlViewModel : ViewModelBase
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private XMLReader xr;
        private Support.XMLPrinter xp;
        private Support.CSharpPrinter csp;

        public string Symbols { get; set; }
        public ObservableCollection<string> MockupsNames { get; set; } = new ObservableCollection<string>();
        public ObservableCollection<string> Mockups { get; set; } = new ObservableCollection<string>();
        public ObservableCollection<string> Images { get; set; } = new ObservableCollection<string>();
        public ObservableCollection<string> ImagesNames { get; set; } = new ObservableCollection<string>();
        /// <summary>
        /// Starts Hidden; GetDirPath hides it again, and a finished transformation makes it
        /// Visible, raising change notification through the property below.
        /// </summary>
        public Visibility _Visibility = Visibility.Hidden;
        public Visibility Visibility
        {
            get { return _Visibility;}
            set { SetProperty(ref _Visibility, value, "Visibility"); }
        }



        public AppControlViewModel()
        {
            xr = new XMLReader();
            xp = new Support.XMLPrinter();
            csp = new Support.CSharpPrinter();
        }

        private ICommand _getDirPathCmd;

        public ICommand GetDirPathCmd
        {
            get
            {
                if (_getDirPathCmd == null)
                {
                    // Built lazily on first read, so bindings always get the same RelayCommand;
                    // its can-execute check always returns true.
                    _getDirPathCmd = new RelayCommand(param => this.GetDirPath(), param => this.CanGetDirPath());
                }

                return _getDirPathCmd;
            }
            set { SetProperty(ref _getDirPathCmd, value, "GetDirPathCmd"); }
        }

        private ICommand _startProtoTransformationCmd;

        public ICommand StartProtoTransformationCmd
        {
            get
            {
                if (_startProtoTransformationCmd == null)
                {
                    _startProtoTransformationCmd = new RelayCommand(param => this.StartProtoTransformation(), param => this.CanStartProtoTransformation());
                }

                return _startProtoTransformationCmd;
            }
            set { SetProperty(ref _startProtoTransformationCmd, value, "StartProtoTransformationCmd"); }
        }

        private String Dir;
        public void GetDirPath()
        {
            Visibility = Visibility.Hidden;
            System.Windows.Forms.FolderBrowserDialog dir = new System.Windows.Forms.FolderBrowserDialog();
            // The dialog result is compared by its enum name, so cancelling leaves the earlier
            // folder and lists untouched.
            if (dir.ShowDialog().ToString() == "OK")
            {
                // All three workers get the same folder, so reading and both printers resolve
                // files against one directory.
                xr.Dir = dir.SelectedPath;
                xp.Dir = dir.SelectedPath;
                csp.Dir = dir.SelectedPath;
                Dir = dir.SelectedPath;
                CheckFiles();
                GetImages();
            }
        }
        public bool CanGetDirPath()
        {
            return true;
        }

        public void CheckFiles()
        {
            // Only top-level .bmml files count as mockups; the names list is for display and the
            // full paths are passed to the reader. A folder chosen before is forgotten.
            MockupsNames.Clear();
            Mockups.Clear();
            Symbols = null;
            var files = System.IO.Directory.EnumerateFiles(xr.Dir, "*.bmml");
            foreach (string currentFile in files)
            {
                MockupsNames.Add(System.IO.Path.GetFileName(currentFile));
                Mockups.Add(currentFile);
            }
            // Without an assets subfolder, Symbols stays null and no symbol file is used.
            if (!System.IO.Directory.Exists(xr.Dir + "/assets"))
            {
                return;
            }
            files = System.IO.Directory.EnumerateFiles(xr.Dir + "/assets", "*.bmml");
            // If assets holds several .bmml files, only the first one enumerated becomes Symbols.
            if (files.Count() > 0)
            {
                Symbols = files.ElementAt(0);
            }
        }

        UserInterface UI;
        public void StartProtoTransformation()
        {
            
            // The reader and both printers share this one UserInterface; XAML is written for pages
            // and user controls before their code-behind.
            UI = xr.ReadPrototype(Mockups.ToList(), Images.ToList(), Symbols, Dir);
            xp.UI = UI;
            csp.UI = UI;
            xp.SerializePages();
            xp.SerializeUserControls();
            csp.SerializePageClases();
            csp.SerializeUserControlClases();
            // After the reset the lists and folder are empty, so the start command stays disabled
            // until a folder is picked again.
            RestartProgram();
            Visibility = Visibility.Visible;
        }
        public bool CanStartProtoTransformation()
        {
           return Mockups.Count > 0;
        }
        private void RestartProgram()
        {
            // The new reader and XAML printer carry no Dir or UI from the last run; the C# printer
            // is kept and receives a new Dir and UI on the next run.
            xp = new Support.XMLPrinter();
            xr = new XMLReader();
            Images = new ObservableCollection<string>();
            ImagesNames.Clear();
            Mockups = new ObservableCollection<string>();
            MockupsNames.Clear();
            Symbols = null;
            Dir = null;
            UI = null;
        }
        public void GetImages()
        {
            ImagesNames.Clear();
            Images.Clear();
            try
            {
                // Every file in assets goes into Images, .bmml files included, but names
                // containing "bmml" are left out of ImagesNames, so the two lists can differ. A
                // missing assets folder throws here and is only logged, which leaves both lists
                // empty.
                var files = System.IO.Directory.EnumerateFiles(Dir + "/assets");
                foreach (string currentFile in files)
                {
                    if (!System.IO.Path.GetFileName(currentFile).Contains("bmml"))
                    {
                        ImagesNames.Add(System.IO.Path.GetFileName(currentFile));
                    }
                    Images.Add(currentFile);
                }
            }
            catch (Exception ex)
            {
                log.Error("Loading images error!" + ex.Message);
            }
        }
    }
}
