public partial class UserControl_Footer : System.Web.UI.UserControl
{
}
