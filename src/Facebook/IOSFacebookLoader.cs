/*
 * Loader whose fb property gives the base loader the IOSFacebook component, requested from
 * FBComponentFactory with IfNotExist.AddNew.
 */
namespace Facebook
{
    using UnityEngine;

    // This class returns the IOS Wrapper component.
    public class IOSFacebookLoader : global::FB.CompiledFacebookLoader {

        public IOSFacebookLoader()
            : base()
        {
        }

        protected override IFacebook fb
        {
            get
            {
                return FBComponentFactory.GetComponent<IOSFacebook>(IfNotExist.AddNew);
            }
        }
    }
}
