/*
 * Command-line command for the ShopDemo option; it carries no parameter, so Parameter is always
 * null.
 */
namespace PbApplication
{
    public class ShopDemoCommand : ICommandLineCmd
    {
        #region ICommandLineCmd Members

        public ICommandLineParameter Parameter
        {
            get { return null; }
        }

        public CommandOption CommandOption
        {
            get
            {
                return CommandOption.ShopDemo;
            }
        }


        #endregion
    }
}
