/*
 * Holds a user control's container string and forwards the parent value to the ViewAttributes base
 * constructor, then stores the container through its plain property.
 */
namespace GalneVan.Tools.SysMVPCommon
{
    public class UserControlViewAttributes : ViewAttributes
    {
        private string viewContainer;

        public string ViewContainer
        {
            get
            {
                return viewContainer;
            }

            set
            {
                viewContainer = value;
            }
        }

        /// <summary>
        /// Neither argument is checked, so null or empty strings are kept exactly as given.
        /// </summary>
        public UserControlViewAttributes(string ViewContainer, string ViewParent) : base(ViewParent)
        {
            this.ViewContainer = ViewContainer;
        }
    }
}
