// Stand-in for SharePoint, the host that loads this web part. No registry serves it and the
// web part calls none of its members, so this file only declares the namespaces that the
// web part's using lines name.
namespace Microsoft.SharePoint { }
namespace Microsoft.SharePoint.Client { }
namespace Microsoft.SharePoint.Client.UserProfiles { }
namespace Microsoft.SharePoint.ApplicationPages { }
namespace Microsoft.SharePoint.WebPartPages { }
namespace Microsoft.SharePoint.WebControls { }
namespace Microsoft.SharePoint.Utilities { }
