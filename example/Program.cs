using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;

namespace AERotatorWebpart.Example
{
    /// <summary>
    /// Plays SharePoint's part for the web part: creates it as a page does, saves Name=Value
    /// settings as the tool pane does, then opens the tool pane. It renders no page.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            AERotator part = new AERotator();
            part.ID = "g_1";
            PropertyDescriptorCollection settings = TypeDescriptor.GetProperties(part, new Attribute[] { WebBrowsableAttribute.Yes });

            foreach (string arg in args)
            {
                string[] pair = arg.Split(new char[] { '=' }, 2);
                PropertyDescriptor setting = settings[pair[0]];
                if (setting == null || pair.Length < 2)
                {
                    Console.WriteLine("Skipped " + arg + ": not Name=Value for a setting");
                    continue;
                }
                try
                {
                    setting.SetValue(part, setting.Converter.ConvertFromInvariantString(pair[1]));
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Skipped " + arg + ": " + (ex.InnerException ?? ex).Message);
                }
            }

            foreach (PropertyDescriptor setting in settings)
            {
                WebDisplayNameAttribute name = (WebDisplayNameAttribute)setting.Attributes[typeof(WebDisplayNameAttribute)];
                Console.WriteLine(name.DisplayName + ": " + setting.GetValue(part));
            }

            // Mono's WebPart has no CreateEditorParts, so the part's own method is invoked.
            EditorPartCollection editors = (EditorPartCollection)part.GetType().GetMethod("CreateEditorParts").Invoke(part, null);
            HtmlTextWriter writer = new HtmlTextWriter(Console.Out);
            foreach (EditorPart editor in editors)
            {
                editor.RenderControl(writer);
            }
            writer.WriteLine();
            writer.Flush();
        }
    }
}
