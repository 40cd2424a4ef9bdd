using System.Web.UI;

namespace AERotatorWebpart
{
    public class MyEditor : System.Web.UI.WebControls.WebParts.EditorPart
    {
        protected override void RenderContents(HtmlTextWriter writer)
        {
        writer.Write("ALTEVEL Banner Rotator Web Part<br>&copy; 2019 <a href='http://www.vendor.example/sharepoint' title='Vendor Sharepoint Homepage'>EXAMPLE SOFTWARE LTD</a>");
        writer.Write("<br><span style='color:gray'>Version 1.2.34.2010</span>");
        writer.Write("&nbsp;<a href='http://www.vendor.example/apps/page.asp?Q=5790' target=_blank>(Details..)</a>");
        // The licence line is written only when licenseInfo is not an empty string.
        if (AERotator.licenseInfo != "")
        {
            writer.Write("<br/><font color=green>"+AERotator.licenseInfo +"</font>");
        }
        }



        
        public override void SyncChanges()
        {
        }
        /// <summary>
        /// Reports success without writing anything back to the web part.
        /// </summary>
        public override bool ApplyChanges()
        {
            return true;
        }

    }
}
