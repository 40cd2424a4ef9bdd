using System;
using System.Web;
using System.ComponentModel;

using System.Data.SqlClient;

using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts; // for web parts
using System.Web.UI.HtmlControls; 



using Microsoft.SharePoint;
using Microsoft.SharePoint.Client;
using Microsoft.SharePoint.ApplicationPages;
using Microsoft.SharePoint.WebPartPages; // for web parts
using Microsoft.SharePoint.WebControls; // extends microsoft.sharepoint.clientcontrols for webparts
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.Client.UserProfiles;



namespace AERotatorWebpart
{
    public partial class AERotator : System.Web.UI.WebControls.WebParts.WebPart
    {
        /// <summary>
        /// Static, so one value is shared by every rotator on the page and read by MyEditor; an
        /// empty string means no licence line is rendered.
        /// </summary>
        public static String licenseInfo = "";

        // ---- Parameter definitions --------
        protected string        _SiteName = "";
        protected string        _ListName = "";
        protected string        _ViewName = "";
        /// <summary>
        /// Rotation interval, presumably milliseconds, so 4000 is four seconds per banner.
        /// </summary>
        protected int           _Speed = 4000;
        /// <summary>
        /// Braced names are placeholders in the banner template.
        /// </summary>
        protected string        _Template = "{Title}<br>{Description}";
        protected string        _CSSStyle = "text-align:left; padding:20px; color:white";
        protected int           _BoxWidth = 300;
        protected int           _BoxHeight = 100;
        protected int           _BoxTop = 100;
        protected string        _Opacity= "white-50";       

        // Menu
        protected String        _MenuStyle= "background-color:gray";
        protected String        _MenuActiveStyle= "background-color:orange";

        protected String        _MenuDivStyle = "";

        protected string        _Options ="";
        protected string        _LicenseKey ="";
        
        private string          LiteralText = "";
        private string          DumpText = "";

        private string          myConnField = "";

        /// <summary>
        /// Static counter shared across all instances in the application domain.
        /// </summary>
        private static int      RotatorInstanceCounter = 0;


        }





    /// <summary>
    /// Editor part that only displays product, version and licence text; it edits nothing.
    /// </summary>
    public class MyEditor : System.Web.UI.WebControls.WebParts.EditorPart
    {
        protected override void RenderContents(HtmlTextWriter writer)
        {
        writer.Write("ALTEVEL Banner Rotator Web Part<br>&copy; 2019 <a href='http://www.vendor.example/sharepoint' title='Vendor Sharepoint Homepage'>EXAMPLE SOFTWARE LTD</a>");
        writer.Write("<br><span style='color:gray'>Version 1.2.34.2010</span>");
        writer.Write("&nbsp;<a href='http://www.vendor.example/apps/page.asp?Q=5790' target=_blank>(Details..)</a>");
        // The licence line is only written when licenseInfo is non-empty; its text goes into the
        // markup without encoding.
        if (AERotator.licenseInfo != "")
        {
            writer.Write("<br/><font color=green>"+AERotator.licenseInfo +"</font>");
        }
        }



        
        /// <summary>
        /// Nothing to copy from the web part into the editor.
        /// </summary>
        public override void SyncChanges()
        {
        }
        /// <summary>
        /// Returning true with no changes applied reports success while leaving the web part
        /// unchanged.
        /// </summary>
        public override bool ApplyChanges()
        {
            return true;
        }

    }



}
