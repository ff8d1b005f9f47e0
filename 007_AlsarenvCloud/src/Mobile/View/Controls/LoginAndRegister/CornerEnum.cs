/*
 * Corner choice for login and register controls: up, down or full.
 */
namespace Alsaren.vCloud.Mobile.View.Controls.LoginAndRegister
{
    public enum CornerEnum
    {
        UpCorner,
        DownCorner,
        FullCorner
    }
}
