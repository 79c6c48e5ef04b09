namespace TALDANEX.TALDANEXClient.TALDANEXForms
{
    /// <summary>
    /// The steps of the purchase wizard.
    /// </summary>
    public enum PurchaseControlsTypes
    {
        SelectActivationType,
        PurchaseActivationKey,
        PurchaseActivationFailed,
        EnterActivationKey,
        OfflineActivationIntro,
        OfflineActivationLastStep,
        ProductActivated
    }

    /// <summary>
    /// The wizard form as its steps drive it: the shared Back and Next buttons and the step shown.
    /// </summary>
    public interface IWizardForm
    {
        bool NextButtonEnabled { get; set; }
        bool BackButtonEnabled { get; set; }
        void ShowFinishButton();
        void ShowControl(PurchaseControlsTypes ctrlType);
        void ShowControl(PurchaseControlsTypes ctrlType, string message);
    }
}
