/*
 * Each test gets its own random temp folder ending in App1. Chained calls write mockup and symbol
 * XML strings into that folder and remember their paths, and Read hands those paths to XMLReader
 * to get a UserInterface. Symbols stays null unless Symbol was called, and that null is what the
 * reader then receives.
 */
using System.Collections.Generic;
using System.IO;
using ProtypeTrynsformerWPF.Support;

namespace ProtypeTrynsformerWPF.Tests
{
    /// <summary>
    /// Writes .bmml files into a new project folder (App1 with an assets/ subfolder) and reads
    /// them the way AppControlViewModel does.
    /// </summary>
    class Bmml
    {
        public string Dir { get; }
        public List<string> Mockups { get; } = new List<string>();
        public string Symbols { get; private set; }

        public Bmml()
        {
            Dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "App1");
            Directory.CreateDirectory(Path.Combine(Dir, "assets"));
        }

        /// <summary>
        /// The default box gives w and h of -1; ReaderTests expects such a control to be sized from
        /// the fixed measured 80 by 27.
        /// </summary>
        public static string Control(string type, string props, int id = 0, string box = "x=\"10\" y=\"20\" w=\"-1\" h=\"-1\"")
        {
            return "<control controlID=\"" + id + "\" controlTypeID=\"com.balsamiq.mockups::" + type + "\" " + box +
                " measuredW=\"80\" measuredH=\"27\" zOrder=\"0\"><controlProperties>" + props + "</controlProperties></control>";
        }

        /// <summary>
        /// The box sets the group's offset and size, its children are placed relative to it, and
        /// the name in controlName is what Placed refers to after '#'.
        /// </summary>
        public static string Group(string name, int id, string children, string box = "x=\"0\" y=\"0\" w=\"300\" h=\"200\"")
        {
            return "<control controlID=\"" + id + "\" controlTypeID=\"__group__\" " + box + " measuredW=\"300\" measuredH=\"200\">" +
                "<groupChildrenDescriptors>" + children + "</groupChildrenDescriptors><controlProperties><controlName>" + name + "</controlName></controlProperties></control>";
        }

        /// <summary>
        /// The overrides string lands inside controlProperties next to src, so override elements
        /// sit beside the symbol reference.
        /// </summary>
        public static string Placed(string symbol, string overrides, int id = 0)
        {
            return Control("Component", "<src>./assets/symbols.bmml#" + symbol + "</src>" + overrides, id);
        }

        static string File(string controls)
        {
            return "<mockup version=\"1.0\" skin=\"sketch\" fontFace=\"Arial\" measuredW=\"800\" measuredH=\"600\"><controls>" + controls + "</controls></mockup>";
        }

        public Bmml Mockup(string name, params string[] controls)
        {
            // Calling Mockup twice with one name overwrites the file but adds its path to Mockups
            // a second time.
            string path = Path.Combine(Dir, name + ".bmml");
            System.IO.File.WriteAllText(path, File(string.Concat(controls)));
            Mockups.Add(path);
            return this;
        }

        public Bmml Symbol(params string[] groups)
        {
            // There is only one symbols file per folder, so a second call overwrites the groups
            // written before.
            Symbols = Path.Combine(Dir, "assets", "symbols.bmml");
            System.IO.File.WriteAllText(Symbols, File(string.Concat(groups)));
            return this;
        }

        public UserInterface Read()
        {
            // Dir is passed both as the reader's property and as its last argument, with an empty
            // list as the second input.
            return new XMLReader { Dir = Dir }.ReadPrototype(Mockups, new List<string>(), Symbols, Dir);
        }
    }
}
