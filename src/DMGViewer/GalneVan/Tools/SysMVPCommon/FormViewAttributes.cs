/*
 * Holds a view's display-type string and forwards the parent value to the ViewAttributes base
 * constructor, then stores the display type through its plain property.
 */
namespace GalneVan.Tools.SysMVPCommon
{
    public class FormViewAttributes : ViewAttributes
    {
        private string viewDisplayType;

        public string ViewDisplayType
        {
            get
            {
                return viewDisplayType;
            }

            set
            {
                viewDisplayType = value;
            }
        }

        /// <summary>
        /// Neither argument is checked, so null or empty strings are kept exactly as given.
        /// </summary>
        public FormViewAttributes(string ViewDisplayType, string ViewParent) : base(ViewParent)
        {
            this.ViewDisplayType = ViewDisplayType;
        }
    }
}
