/*
 * Listens for size changes of the element's parent, taken as it is at attach time, and for the
 * element's own binding context changes. Both events go to one handler, which reads the parent's
 * current height. DoDetach removes both subscriptions.
 */
using Microsoft.Maui.Controls;
using System;

namespace Teacher.module.viewModels
{
    public class FitToParentBehaviour : BaseBehavior<VisualElement>
    {
        protected override void DoAttach(VisualElement bindable)
        {
            base.DoAttach(bindable);

            // No SizeChanged subscription is made when the element has no VisualElement parent
            // yet.
            if (bindable.Parent is VisualElement ve)
            {
                ve.SizeChanged += HandleTargetHeightChanged;
            }
            
            bindable.BindingContextChanged += HandleTargetHeightChanged;
        }

        protected override void DoDetach(VisualElement bindable)
        {
            base.DoDetach(bindable);
            if (bindable != null)
            {
                if (bindable.Parent is VisualElement ve)
                {
                    ve.SizeChanged -= HandleTargetHeightChanged;
                }
                bindable.BindingContextChanged -= HandleTargetHeightChanged;
            }
        }

        private void HandleTargetHeightChanged(object sender, EventArgs e)
        {
            var ve = GetControl();
            if (ve != null)
            {
                if (ve.Parent is VisualElement parent)
                {
                    double height = parent.Height;
                }
            }
        }
    }
}
