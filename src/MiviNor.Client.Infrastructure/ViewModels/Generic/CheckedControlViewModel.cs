namespace MiviNor.Client.Infrastructure.ViewModels.Generic
{
    /// <summary>
    /// A check box with a control beside it (such as a format list); enabling one enables both.
    /// </summary>
    public class CheckedControlViewModel<T> : CheckBoxViewModel where T : IEnableable
    {
        public CheckedControlViewModel(T control, bool isSelected, string name, string automationId)
            : base(name, isSelected, automationId)
        {
            Control = control;
        }

        public T Control { get; }

        public override void Enable(bool enabled)
        {
            base.Enable(enabled);
            Control.Enable(enabled);
        }
    }
}
