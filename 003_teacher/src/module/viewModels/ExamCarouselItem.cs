/*
 * Holds the bindable state of one exam question card in a carousel: the required QuestionItem and
 * ticket, flags shown on the card, an error count, a number and colour, the answer list, and a
 * scale that DoScale animates between 1 and 1.2. Most setters go through SetProperty, but
 * hasMultipleAnswers raises a change on every assignment. showErrors is computed from errors each
 * time it is read.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Timers;
using Teacher.module.extensions;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.views;

namespace Teacher.module.viewModels
{
    public class ExamCarouselItem : BaseViewModel
    {
        private bool m_isFixed = false;
        public bool isFixed
        {
            get => m_isFixed;
            set
            {
                SetProperty(ref m_isFixed, value);
            }
        }

        private bool m_isFavorite = false;
        public bool isFavorite
        {
            get => m_isFavorite;
            set
            {
                SetProperty(ref m_isFavorite, value);
            }
        }

        private bool m_hasComment = false;
        public bool hasComment
        {
            get => m_hasComment;
            set
            {
                SetProperty(ref m_hasComment, value);
            }
        }

        private bool m_isSpecial = false;
        public bool isSpecial
        {
            get => m_isSpecial;
            set
            {
                SetProperty(ref m_isSpecial, value);
            }
        }

        private bool m_hasImage = false;
        public bool hasImage
        {
            get => m_hasImage;
            set
            {
                SetProperty(ref m_hasImage, value);
            }
        }

        private QuestionItem m_dataItem;
        public required QuestionItem dataItem
        {
            get => m_dataItem;
            set
            {
                SetProperty(ref m_dataItem, value);
            }
        }

        private int m_errors;
        public int errors
        {
            get => m_errors;
            set
            {
                SetProperty(ref m_errors, value);
            }
        }

        private int m_number;
        public int number
        {
            get => m_number;
            set
            {
                SetProperty(ref m_number, value);
            }
        }

        private Color m_color;
        public Color color
        {
            get => m_color;
            set
            {
                SetProperty(ref m_color, value);
            }
        }

        private float m_scale = 1f;
        public float scale
        {
            get => m_scale;
            set
            {
                SetProperty(ref m_scale, value);
            }
        }

        /// <summary>
        /// Target scale of the most recent DoScale call, kept between calls.
        /// </summary>
        private float m_scaleTo = 1f;

        private bool m_hasMultipleAnswers = false;
        public bool hasMultipleAnswers
        {
            get => m_hasMultipleAnswers;
            set
            {
                m_hasMultipleAnswers = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The backing field is public, so writing to it directly skips the considerAnswersOrder
        /// change notification.
        /// </summary>
        public bool m_considerAnswersOrder;
        public bool considerAnswersOrder
        {
            get => m_considerAnswersOrder;
            set
            {
                SetProperty(ref m_considerAnswersOrder, value);
            }
        }

        /// <summary>
        /// True only when errors is above zero; zero or a negative count gives false.
        /// </summary>
        public bool showErrors
        {
            get
            {
                return errors > 0;
            }
        }

        /// <summary>
        /// Starts as an empty list. The setter reports only when the whole list is replaced,
        /// because a List raises no change when entries are added.
        /// </summary>
        private List<ExamCarouselItemAnswer> m_answers = new List<ExamCarouselItemAnswer>();
        public List<ExamCarouselItemAnswer> answers
        {
            get => m_answers;
            set
            {
                SetProperty(ref m_answers, value);
            }
        }

        /// <summary>
        /// A required field, so object initializers must set it.
        /// </summary>
        public required ExamPage.Ticket ticket;
        public bool isExtra = false;

        public List<int> sortedRightAnswers = new List<int>();

        public ExamCarouselItem(BaseContentPage content) : base(content)
        {
        }

        /// <summary>
        /// Passing true aims for 1.2 and false aims for 1; if the current scale already matches
        /// within float.Epsilon, nothing runs. Otherwise ten steps of 10 ms (100 ms split into 10)
        /// ease from the starting scale with CubicOut, using a = 0, 0.1 up to 0.9, so the loop
        /// never writes the target itself. The assignment after the loop snaps to it. For example,
        /// going from 1 to 1.2, the first step writes 1 and the last lies just below 1.2.
        /// </summary>
        public async Task DoScale(bool v)
        {
            m_scaleTo = v ? 1.2f : 1f;

            var duration = 100;
            var iter = 10;
            var startScale = scale;
            if (Math.Abs(scale - m_scaleTo) > float.Epsilon)
            {
                for (int i = 0; i < iter; ++i)
                {
                    float a = (float)i / iter;
                    scale = startScale + (m_scaleTo - startScale) * (float)Easing.CubicOut.Ease(a);
                    await Task.Delay(duration / iter);
                }
                scale = m_scaleTo;
            }
        }
    }
}
