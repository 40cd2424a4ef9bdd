/*
 * A configurable SharePoint banner rotator web part. Its personalizable properties hold the site,
 * list, view, timing, text-box geometry, menu styles and option strings that the rendering code
 * reads. CreateEditorParts supplies a custom editor for those settings. A "Field" connection lets
 * another web part pass a string value into myConnField through a callback. OnPreRender sets the
 * disabled flag and CSS class on each request, and on first use stamps InstallDate into
 * personalization when the AEBR app setting is empty.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Caching;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.ComponentModel;
using System.Configuration;
using Microsoft.SharePoint;

namespace AERotatorWebpart
{
    #region Basic ALTEVEL Web Part

    public partial class AERotator : WebPart
    {

        /// <summary>
        /// These defaults apply until personalization loads stored values. Shuffle starts on,
        /// Transition starts Disabled, and the other flags and counts start false or zero.
        /// </summary>
        protected Int32 _BoxLeft = 0;
        protected Boolean _EveryDay = false;
        protected Boolean _OpenNewWindow = false;
        protected Boolean _CenterImage = false;
        protected Boolean _Shuffle = true;
        protected Boolean _ShowImageMenu = false;
        protected Transitions _Transition = AERotator.Transitions.Disabled;
        protected int _NbrPreviews = 0;
        /// <summary>
        /// With no initializer this is DateTime.MinValue, which OnPreRender reads as "never
        /// stamped".
        /// </summary>
        protected DateTime _InstallDate;

        private bool trace = false;
        private int SPVersion = 0;
        /// <summary>
        /// Recomputed in every OnPreRender from the query string and the title, so it is never
        /// carried over between requests.
        /// </summary>
        private bool isDisabled = false;

        /// <summary>
        /// Holds the connected provider set by SetConnectionInterface; it stays null when no
        /// connection is made.
        /// </summary>
        private IWebPartField myProvider = null;

        [
        Personalizable(),
        WebBrowsable(true),
        WebDisplayName("Site Name"),
        WebDescription("Enter the name of the site")
        ]
        public string SiteName
        {
            get { return _SiteName; }
            set { _SiteName = value; }
        }

        [
        Personalizable(),
        WebBrowsable(true),
        WebDisplayName("List Name"),
        WebDescription("Enter the name of the list")
        ]
        public string ListName
        {
            get { return _ListName; }
            set { _ListName = value; }
        }

        [
        Personalizable(),
        WebBrowsable(true),
        WebDisplayName("View Name"),
        WebDescription("Enter the name of the List View (optional)")
        ]
        public string ViewName
        {
            get { return _ViewName; }
            set { _ViewName = value; }
        }

        [
        Personalizable(),
        WebBrowsable(true),
        WebDisplayName("Banner Rotation speed (ms)"),
        WebDescription("Slideshow frame transition in seconds")
        ]
        public Int32 Speed
        {
            get { return _Speed; }
            set { _Speed = value; }
        }

        [
        Personalizable(),
        WebBrowsable(true),
        WebDisplayName("Field Template"),
        WebDescription("Enter the fields (surrounded by curly braces). You can specify HTML tags and CSS styles to freely format the text")
        ]
        public string Template
        {
            get { return _Template; }
            set { _Template = value; }
        }

        [
        Personalizable(),
        WebBrowsable(true),
        WebDisplayName("Textbox CSS Style"),
        WebDescription("Enter the banner's textbox CSS style")
        ]
        public string CSSStyle
        {
            get { return _CSSStyle; }
            set { _CSSStyle = value; }
        }

        [
        Personalizable(),
        WebBrowsable(true),
        WebDisplayName("Textbox width (px)"),
        WebDescription("Enter the text box width in pixels")
        ]
        public Int32 BoxWidth
        {
            get { return _BoxWidth; }
            set { _BoxWidth = value; }
        }

        [
        Personalizable(),
        WebBrowsable(true),
        WebDisplayName("Textbox height (px)"),
        WebDescription("Enter the text box height in pixels")
        ]
        public Int32 BoxHeight
        {
            get { return _BoxHeight; }
            set { _BoxHeight = value; }
        }

        [
        Personalizable(),
        WebBrowsable(true),
        WebDisplayName("Textbox Left Margin (px)"),
        WebDescription("Enter the text box left margin pixels")
        ]
        public Int32 BoxLeft
        {
            get { return _BoxLeft; }
            set { _BoxLeft = value; }
        }

        [
        Personalizable(),
        WebBrowsable(true),
        WebDisplayName("Textbox Top Margin (px)"),
        WebDescription("Enter the text box top margin in pixels")
        ]
        public Int32 BoxTop
        {
            get { return _BoxTop; }
            set { _BoxTop = value; }
        }

        [
        Personalizable(),
        WebBrowsable(true),
        WebDisplayName("Transparency"),
        WebDescription("Enter the desired text box transparency")
        ]
        public string Opacity
        {
            get { return _Opacity; }
            set { _Opacity = value; }
        }

        [
        Personalizable(),
        WebBrowsable(true),
        WebDisplayName("Show new banner every day"),
        WebDescription("leave unticked if you want to display a new banner on every page refresh")
        ]
        public Boolean EveryDay
        {
            get { return _EveryDay; }
            set { _EveryDay = value; }
        }

        [
        Personalizable(),
        WebBrowsable(true),
        WebDisplayName("Open Links in new window"),
        WebDescription("open banner links in a new browser window")
        ]
        public Boolean OpenNewWindow
        {
            get { return _OpenNewWindow; }
            set { _OpenNewWindow = value; }
        }

        [
        Personalizable(),
        WebBrowsable(true),
        WebDisplayName("Center Banner"),
        WebDescription("Horizontally center the banner in the available space")
        ]
        public Boolean CenterImage
        {
            get { return _CenterImage; }
            set { _CenterImage = value; }
        }

        [
        Personalizable(),
        WebBrowsable(true),
        WebDisplayName("Random Sequence"),
        WebDescription("Show slides in random sequence")
        ]
        public Boolean Shuffle
        {
            get { return _Shuffle; }
            set { _Shuffle = value; }
        }

        [
        Personalizable(),
        WebBrowsable(true),
        WebDisplayName("Display Picture Menu"),
        WebDescription("display menu to interactively choose another image")
        ]
        public Boolean ShowImageMenu
        {
            get { return _ShowImageMenu; }
            set { _ShowImageMenu = value; }
        }
        /// <summary>
        /// Stored through the Transition property; Disabled is the starting value held in
        /// _Transition.
        /// </summary>
        public enum Transitions
        {
            Disabled,
            Enabled
        }
        [
        Personalizable(),
        WebBrowsable(true),
        WebDisplayName("Smooth Image Transitions"),
        WebDescription("enable or disable the smooth image transition effect"),
        ]
        public Transitions Transition
        {
            get { return _Transition; }
            set { _Transition = value; }
        }

        [
        Personalizable(),
        WebBrowsable(true),
        WebDisplayName("Picture Menu CSS Style"),
        WebDescription("Enter the picture menus's CSS style")
        ]
        public string MenuStyle
        {
            get { return _MenuStyle; }
            set { _MenuStyle = value; }
        }

        [
        Personalizable(),
        WebBrowsable(true),
        WebDisplayName("Picture Menu Highlight CSS Style"),
        WebDescription("Enter the picture menus's current highlighted item CSS style")
        ]
        public string MenuActiveStyle
        {
            get { return _MenuActiveStyle; }
            set { _MenuActiveStyle = value; }
        }

        [
        Personalizable(),
        WebBrowsable(true),
        WebDisplayName("Picture Menu Position CSS Style"),
        WebDescription("Enter the picture menus's position CSS style")
        ]
        public string MenuDivStyle
        {
            get { return _MenuDivStyle; }
            set { _MenuDivStyle = value; }
        }

        /// <summary>
        /// Defaults to 0 through _NbrPreviews.
        /// </summary>
        [
        Personalizable(),
        WebBrowsable(true),
        WebDisplayName("Number of Preview Items"),
        WebDescription("optionally enter the number of preview items to be displayed")
        ]
        public int NbrPreviews
        {
            get { return _NbrPreviews; }
            set { _NbrPreviews = value; }
        }

        [
        Personalizable(),
        WebBrowsable(true),
        WebDisplayName("Options"),
        WebDescription("Enter additional web part options as needed")
        ]
        public string Options
        {
            get { return _Options; }
            set { _Options = value; }
        }

        [
        Personalizable(),
        WebBrowsable(true),
        WebDisplayName("License Key"),
        WebDescription("Enter your Product License Key")
        ]
        public string LicenseKey
        {
            get { return _LicenseKey; }
            set { _LicenseKey = value; }
        }

        /// <summary>
        /// WebBrowsable(false) keeps this out of the tool pane, but Personalizable still persists
        /// it. Once saved, the stamp survives later requests and the first-use block in OnPreRender
        /// is skipped.
        /// </summary>
        [
        Personalizable(),
        WebBrowsable(false),
        WebDisplayName("Install Date"),
        ]
        public DateTime InstallDate
        {
            get { return _InstallDate; }
            set { _InstallDate = value; }
        }

        /// <summary>
        /// Returns a collection holding just the one MyEditor instance. Its ID is built from this
        /// part's ID, for example "g_abc" becomes "g_abc_editorPart", so each web part instance on
        /// a page gets a distinct editor ID.
        /// </summary>
        public override EditorPartCollection CreateEditorParts()
        {
            ArrayList editorParts = new ArrayList();
            MyEditor oEditorPart = new MyEditor();
            oEditorPart.ID = this.ID + "_editorPart";
            editorParts.Add(oEditorPart);
            return new EditorPartCollection(editorParts);
        }

        /// <summary>
        /// Callback passed to the provider. A null value leaves myConnField as it was. Any other
        /// value is cast to string, so a provider that sends a non-string object causes an
        /// InvalidCastException here.
        /// </summary>
        private void ReceiveField(object objField)
        {
            if (objField != null)
            {
                myConnField = (string)objField;
            }
        }

        /// <summary>
        /// Registers a consumer connection point named "Field". The provider is stored first and
        /// then asked for its value; ReceiveField does the actual assignment when the provider
        /// invokes the callback.
        /// </summary>
        [ConnectionConsumer("Field")]
        public void SetConnectionInterface(IWebPartField provider)
        {
            myProvider = provider;
            provider.GetFieldValue(new FieldCallback(ReceiveField));
        }

        protected override void OnPreRender(EventArgs e)
        {
            // Either of two triggers disables the part: the query string holding AEdisabled=1
            // exactly, or a title ending in "/disabled", such as "Banners/disabled". Both
            // comparisons are case-sensitive, so "AEdisabled=true" or "/Disabled" do not match.
            isDisabled = (this.Page.Request.QueryString["AEdisabled"] == "1") || this.Title.EndsWith("/disabled");
            // This is assigned on every request, so any CSS class set on the part elsewhere is
            // replaced before rendering.
            this.CssClass = "AEBR AEWebpart";
            // Reads the "AEBR" key from the application's appSettings. A missing key gives null,
            // which String.IsNullOrEmpty below treats the same as an empty value.
            string sLicenseKey = ConfigurationSettings.AppSettings["AEBR"];
            //
            // if site does not have AEBR license and it never had one, start a review period
            //
            if (InstallDate == DateTime.MinValue && String.IsNullOrEmpty(sLicenseKey))
            {
                // This block runs only while InstallDate is still MinValue. After a successful
                // save, later requests skip it, so the date is written once.
                try
                {
                    bool isContribute = false;
                    WebPartManager wpm = WebPartManager.GetCurrentWebPartManager(this.Page);
                    // A page with no WebPartManager gets the in-memory date but does not request a
                    // save.
                    isContribute = (wpm != null);
                    // This uses the server's local clock, not UTC.
                    InstallDate = DateTime.Now;
                    if (isContribute)
                    {
                        // Marks the part's personalization as changed so the framework saves the
                        // new InstallDate. Without this call the stamp would last only for this
                        // request and be set again next time.
                        SetPersonalizationDirty();
                    }
                }
                catch(Exception ex2)
                {
                    // Exceptions from getting the manager or marking personalization are caught
                    // and appended to LiteralText instead of propagating, so the page still
                    // renders and InstallDate may remain unsaved.
                    LiteralText += "Web Part Manager:"+ ex2.Message;
                }
            }
        }

    } // END! AERotator
    #endregion
}
