namespace GalneVan.Tools.SysMVPCommon
{
    public class FormViewAttributes : ViewAttributes
    {
        private string viewDisplaytype;

        public string ViewDisplatype
        {
            get
            {
                return viewDisplaytype;
            }

            set
            {
                viewDisplaytype = value;
            }
        }

        public FormViewAttributes(string ViewDisplatype, string ViewParent) : base(ViewParent)
        {
            this.ViewDisplatype = ViewDisplatype;
        }
    }
}
