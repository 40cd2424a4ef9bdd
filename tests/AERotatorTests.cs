/*
 * Checks the AERotator web part through reflection and its public members: the settings it shows
 * in the tool pane with their display names and defaults, its single editor part and the panel
 * that part renders, and how it takes a value from a field connection. FieldProvider plays the
 * provider side and counts how often it is asked. One test changes the static
 * AERotator.licenseInfo, which every part and test shares, and restores it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using Xunit;

namespace AERotatorWebpart.Tests
{
    public class AERotatorTests
    {
        // A provider web part hands the consumer an IWebPartField; this one answers with a fixed value.
        class FieldProvider : IWebPartField
        {
            public object Value;
            /// <summary>
            /// Counts GetFieldValue calls so a test can check that one connection asks for the
            /// value exactly once.
            /// </summary>
            public int Asked;
            public PropertyDescriptor Schema { get { return null; } }
            /// <summary>
            /// Calls back synchronously, so the consumer has the value before
            /// SetConnectionInterface returns.
            /// </summary>
            public void GetFieldValue(FieldCallback callback) { Asked++; callback(Value); }
        }

        static string ConnectedField(AERotator part)
        {
            // Reads the private myConnField, where the part keeps the value the connection
            // delivered; if the field is renamed, GetField returns null and this line throws.
            return (string)typeof(AERotator).GetField("myConnField", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(part);
        }

        [Fact]
        public void Settings_are_personalizable_browsable_under_their_display_names_with_the_field_defaults()
        {
            // Maps each setting name to its display name and the default a new part reports, for
            // example Speed to "Banner Rotation speed (ms)" and 4000.
            var expected = new Dictionary<string, object[]>
            {
                { "SiteName", new object[] { "Site Name", "" } },
                { "ListName", new object[] { "List Name", "" } },
                { "ViewName", new object[] { "View Name", "" } },
                { "Speed", new object[] { "Banner Rotation speed (ms)", 4000 } },
                { "Template", new object[] { "Field Template", "{Title}<br>{Description}" } },
                { "CSSStyle", new object[] { "Textbox CSS Style", "text-align:left; padding:20px; color:white" } },
                { "BoxWidth", new object[] { "Textbox width (px)", 300 } },
                { "BoxHeight", new object[] { "Textbox height (px)", 100 } },
                { "BoxLeft", new object[] { "Textbox Left Margin (px)", 0 } },
                { "BoxTop", new object[] { "Textbox Top Margin (px)", 100 } },
                { "Opacity", new object[] { "Transparency", "white-50" } },
                { "EveryDay", new object[] { "Show new banner every day", false } },
                { "OpenNewWindow", new object[] { "Open Links in new window", false } },
                { "CenterImage", new object[] { "Center Banner", false } },
                { "Shuffle", new object[] { "Random Sequence", true } },
                { "ShowImageMenu", new object[] { "Display Picture Menu", false } },
                { "Transition", new object[] { "Smooth Image Transitions", AERotator.Transitions.Disabled } },
                { "MenuStyle", new object[] { "Picture Menu CSS Style", "background-color:gray" } },
                { "MenuActiveStyle", new object[] { "Picture Menu Highlight CSS Style", "background-color:orange" } },
                { "MenuDivStyle", new object[] { "Picture Menu Position CSS Style", "" } },
                { "NbrPreviews", new object[] { "Number of Preview Items", 0 } },
                { "Options", new object[] { "Options", "" } },
                { "LicenseKey", new object[] { "License Key", "" } },
            };
            var part = new AERotator();
            // DeclaredOnly leaves out the properties WebPart and its bases declare; sorting both
            // sides makes order irrelevant, so the 23 settings plus InstallDate must be exactly
            // the part's own public properties.
            var own = typeof(AERotator).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(p => p.Name);
            Assert.Equal(expected.Keys.Concat(new[] { "InstallDate" }).OrderBy(n => n), own.OrderBy(n => n));

            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(part);
            foreach (var setting in expected)
            {
                var attributes = properties[setting.Key].Attributes;
                // The setting name is the assertion message, so a failure names the setting.
                Assert.True(((PersonalizableAttribute)attributes[typeof(PersonalizableAttribute)]).IsPersonalizable, setting.Key);
                Assert.True(((WebBrowsableAttribute)attributes[typeof(WebBrowsableAttribute)]).Browsable, setting.Key);
                Assert.Equal(setting.Value[0], ((WebDisplayNameAttribute)attributes[typeof(WebDisplayNameAttribute)]).DisplayName);
                // Values come back boxed, so Equal compares 4000 with 4000 and the Transition enum
                // by value.
                Assert.Equal(setting.Value[1], properties[setting.Key].GetValue(part));
            }
            // InstallDate is personalizable but hidden from the tool pane, and starts at
            // DateTime.MinValue.
            var installDate = properties["InstallDate"].Attributes;
            Assert.True(((PersonalizableAttribute)installDate[typeof(PersonalizableAttribute)]).IsPersonalizable);
            Assert.False(((WebBrowsableAttribute)installDate[typeof(WebBrowsableAttribute)]).Browsable);
            Assert.Equal(DateTime.MinValue, part.InstallDate);
        }

        [Fact]
        public void Tool_pane_panel_shows_product_version_and_the_licence_line_only_when_set()
        {
            // Settings are set first so the end of the test can show that ApplyChanges left them
            // alone.
            var part = new AERotator { ID = "g_1", Speed = 3000, ListName = "Banners" };
            // Mono's WebPart has no CreateEditorParts, so the part's own method is invoked.
            var editors = (EditorPartCollection)typeof(AERotator).GetMethod("CreateEditorParts").Invoke(part, null);
            EditorPart editor = Assert.Single(editors.Cast<EditorPart>());
            Assert.IsType<MyEditor>(editor);
            // The editor ID is the part ID with "_editorPart" appended, so "g_1" gives
            // "g_1_editorPart".
            Assert.Equal("g_1_editorPart", editor.ID);

            // Renders afresh on each call, so the same editor can be read before and after
            // licenseInfo changes.
            Func<string> render = () =>
            {
                var text = new StringWriter();
                editor.RenderControl(new HtmlTextWriter(text));
                return text.ToString();
            };
            string panel = render();
            Assert.Contains("Banner Rotator Web Part", panel);
            Assert.Contains("Version 1.2.34.2010", panel);
            Assert.Contains("(Details..)</a>", panel);
            Assert.DoesNotContain("color=green", panel);
            // licenseInfo is static, so finally resets it to an empty string even when the
            // assertion fails, keeping later tests on the unlicensed panel.
            try
            {
                AERotator.licenseInfo = "Licensed to test";
                Assert.Contains("(Details..)</a><br/><font color=green>Licensed to test</font>", render());
            }
            finally
            {
                AERotator.licenseInfo = "";
            }

            Assert.True(editor.ApplyChanges());
            Assert.Equal(3000, part.Speed);
            Assert.Equal("Banners", part.ListName);
        }

        [Fact]
        public void Field_connection_keeps_the_provider_value_and_ignores_a_null_one()
        {
            var part = new AERotator();
            var provider = new FieldProvider { Value = "Banners" };
            // Setting the interface asks the provider once and stores its string.
            part.SetConnectionInterface(provider);
            Assert.Equal(1, provider.Asked);
            Assert.Equal("Banners", ConnectedField(part));

            // A null value from a later provider leaves the earlier value in place.
            part.SetConnectionInterface(new FieldProvider { Value = null });
            Assert.Equal("Banners", ConnectedField(part));
        }

        [Fact]
        public void Field_connection_rejects_a_non_string_value_and_a_null_provider()
        {
            var part = new AERotator();
            // The boxed int 42 cannot be cast to string, and a null provider is dereferenced, so
            // each call throws.
            Assert.Throws<InvalidCastException>(() => part.SetConnectionInterface(new FieldProvider { Value = 42 }));
            Assert.Throws<NullReferenceException>(() => part.SetConnectionInterface(null));
        }
    }
}
