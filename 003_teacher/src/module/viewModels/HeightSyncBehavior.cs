/*
 * Keeps the attached element's HeightRequest matched to the height of another element,
 * TargetElement, updating once on attach and again on each size change of the target.
 */
using Microsoft.Maui.Controls;
using System;

namespace Teacher.module.viewModels
{
    public class HeightSyncBehavior : BaseBehavior<VisualElement>
    {
        public VisualElement TargetElement
        {
            get => m_weakTargetElement != null && m_weakTargetElement.TryGetTarget(out var t) ? t : null;
            // Held as a WeakReference so this behaviour does not keep the target alive; the getter
            // returns null once the target has been collected or when none is set.
            set => m_weakTargetElement = value != null ? new WeakReference<VisualElement>(value) : null;
        }

        private WeakReference<VisualElement> m_weakTargetElement;

        protected override void DoAttach(VisualElement bindable)
        {
            base.DoAttach(bindable);
            // TargetElement must be set before attaching, because setting it later subscribes
            // nothing.
            if (TargetElement != null)
            {
                TargetElement.SizeChanged += HandleTargetHeightChanged;
            }
            UpdateSize();
        }

        protected override void DoDetach(VisualElement bindable)
        {
            base.DoDetach(bindable);
            if (TargetElement != null)
            {
                TargetElement.SizeChanged -= HandleTargetHeightChanged;
            }
        }

        private void HandleTargetHeightChanged(object sender, EventArgs e)
        {
            UpdateSize();
        }

        private void UpdateSize()
        {
            var ve = GetControl();
            // A target height of 0 or less, as before layout, is ignored. The result never drops
            // below MinimumHeightRequest: with a minimum of 40, a target of 120 gives 120 and a
            // target of 30 gives 40.
            if (ve != null && TargetElement?.Height > 0)
            {
                ve.HeightRequest = Math.Max(ve.MinimumHeightRequest, TargetElement.Height);
            }
        }

    }
}
