/*
 * Declares the settings fields of a partial web part class, each with a starting default, along
 * with private string fields that start empty and two static members shared by every instance of
 * the class.
 */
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
        /// Because this field is static, one value is shared across all instances of the web part
        /// in the application domain instead of being kept per web part.
        /// </summary>
        public static String licenseInfo = "";

        // ---- Parameter definitions --------
        protected string        _SiteName = "";
        protected string        _ListName = "";
        protected string        _ViewName = "";
        protected int           _Speed = 4000;
        /// <summary>
        /// The default template mixes HTML markup with brace-delimited names such as {Title}, and
        /// the braces are part of the literal string.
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
        /// This counter starts at zero and, being static, is shared by all instances rather than
        /// reset for each web part.
        /// </summary>
        private static int      RotatorInstanceCounter = 0;


        }
}
