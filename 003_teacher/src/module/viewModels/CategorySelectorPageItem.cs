/*
 * Holds the bindable state of one row in a category selector list: caption text, progress figures
 * and colour, completion and grouping flags, a horizontal offset that AnimateBack animates, and a
 * BitSet mask. The title, desc and progressColor setters raise a change on every assignment, while
 * the other properties go through SetProperty.
 */
using Microsoft.Maui.Graphics;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.views;
using Microsoft.Maui.Controls;
using Teacher.module.extensions;

namespace Teacher.module.viewModels
{
    public class CategorySelectorPageItem : BaseViewModel
    {
        private string m_title;
        public string title
        {
            get => m_title;
            set
            {
                m_title = value;
                OnPropertyChanged();
            }
        }


        private string m_desc;
        public string desc
        {
            get => m_desc;
            set
            {
                m_desc = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Both progress labels start as a single space rather than null or empty.
        /// </summary>
        private string m_leftProgress = " ";
        public string leftProgress
        {
            get => m_leftProgress;
            set
            {
                SetProperty(ref m_leftProgress, value);
            }
        }

        private string m_rightProgress = " ";
        public string rightProgress
        {
            get => m_rightProgress;
            set
            {
                SetProperty(ref m_rightProgress, value);
            }
        }

        private float m_progress;
        public float progress
        {
            get => m_progress;
            set
            {
                SetProperty(ref m_progress, value);
            }
        }

        private bool m_finished = false;
        public bool finished
        {
            get => m_finished;
            set
            {
                SetProperty(ref m_finished, value);
            }
        }

        private bool m_isFirst = false;
        public bool isFirst
        {
            get => m_isFirst;
            set
            {
                SetProperty(ref m_isFirst, value);
            }
        }

        private bool m_isGroupCaption = false;
        public bool isGroupCaption
        {
            get => m_isGroupCaption;
            set
            {
                SetProperty(ref m_isGroupCaption, value);
            }
        }

        /// <summary>
        /// Horizontal offset for the row; AnimateBack moves it from 20 back to 0.
        /// </summary>
        private float m_trX = 0f;
        public float trX
        {
            get => m_trX;
            set
            {
                SetProperty(ref m_trX, value);
            }
        }

        private Color m_progressColor = null;
        public Color progressColor
        {
            get => m_progressColor;
            set
            {
                m_progressColor = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The page is handed to BaseViewModel; nothing else is set here, so every property starts
        /// at its initializer.
        /// </summary>
        public CategorySelectorPageItem(BaseContentPage content) : base(content)
        {
        }


        /// <summary>
        /// Yields once, jumps the offset to 20 and holds it for 300 ms, then lowers it by 1 every
        /// 10 ms, which is 20 steps or about 200 ms more; the final assignment pins it to exactly
        /// 0.
        /// </summary>
        public async Task AnimateBack()
        {
            await Task.Delay(1);
            trX = 20f;
            await Task.Delay(300);
            while (trX > 0f)
            {
                trX -= 1f;
                await Task.Delay(10);
            }
            trX = 0f;
        }


        /// <summary>
        /// Each item starts with its own empty BitSet, so new items do not share a mask.
        /// </summary>
        public BitSet mask = new BitSet();
    }
}
