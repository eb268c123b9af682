using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Utilities;
using Paddle;

namespace galmeRo.mSecure.Controllers
{
    /// <summary>
    /// The licence, bought and activated through Paddle's licensing SDK.
    /// </summary>
    public static class PaddleController
    {
        #region Properties

        /// <summary>
        /// Whether the licence is an older eSellerate one, for which the purchase and deactivate
        /// menu items are hidden. Such licences are not read any more, so this is false.
        /// </summary>
        public static bool esellerateLicense
        {
            get { return false; }
        }

        public static bool IsRegistered
        {
            get { return Licensing.IsActivated; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the licence window and carries out the purchase or activation chosen there.
        /// Gives whether the licence is now registered.
        /// </summary>
        public static bool ShowRegisterWindow()
        {
            string key;
            switch (Licensing.ShowLicenceWindow(out key))
            {
                case LicenceWindowChoice.Purchase:
                    if (!Licensing.OpenCheckout())
                        MShow.Error(Localization.mSecure_for_Windows_is_unable_to_open_the_purchase_view, Localization.Purchase_Error);
                    break;

                case LicenceWindowChoice.Activate:
                    string error = Licensing.Activate(key);
                    if (error != null)
                        MShow.Error(error, Localization.Purchase_Error);
                    break;
            }
            return IsRegistered;
        }

        public static void Deactivate()
        {
            Licensing.Deactivate();
            MShow.Info(Localization.We_have_deactivated_your_license, Localization.Deactivate);
        }

        #endregion
    }
}
