/*
 * Holds the view models for a carousel of quiz questions, plus the page's logic for when it
 * appears. CarouselItem keeps one question's display state in properties whose setters go through
 * SetProperty. It also holds a list of CarouselItemAnswer options, each pointing back to its
 * question through owner. Answer options fade their fill and border toward fixed target colours in
 * four 50 ms steps. On appearing, the page shows a tips message once, then, unless isEnd is set,
 * either offers to resume at the first untried question or sets startTimer.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using teacher.module.Extensions;
using teacher.module.Models;
using teacher.module.Services;
using teacher.module.Views;
using teacher.ViewModels;
using Xamarin.Forms;

namespace teacher.Views
{
    public partial class CarouselPage : BaseContentPage
    {
        /// <summary>
        /// One answer option of a question; its bindable state changes through SetProperty, while
        /// owner, helpSelected and isRight are plain fields.
        /// </summary>
        public class CarouselItemAnswer : BaseViewModel
        {
            /// <summary>
            /// Back-reference to the question this option belongs to, assigned only by the
            /// constructor.
            /// </summary>
            public CarouselItem owner;
            public bool helpSelected;
            bool _marked;
            public bool marked
            {
                get
                {
                    return _marked;
                }

                set
                {
                    SetProperty(ref _marked, value);
                }
            }
            public string text { 
                get{ return _text; }
                set { 
                
                    SetProperty(ref _text, value);
                }
            }
            /// <summary>
            /// Plain field, so changing it does not go through SetProperty the way text, marked and
            /// the colours do.
            /// </summary>
            public bool isRight;
            string _text;

            Color _color;
            public Color color {
                get
                {
                    return _color;
                }
                set
                {
                    SetProperty(ref _color, value);
                }
            }
            Color _borderColor;
            public Color borderColor
            {
                get
                {
                    return _borderColor;
                }
                set
                {
                    SetProperty(ref _borderColor, value);
                }
            }
            /// <summary>
            /// Blends the fill linearly from whatever colour it has at call time toward the target,
            /// with t going 0.25, 0.5, 0.75, 1.0. For example, a red channel of 1.0 heading to 0.2
            /// becomes 0.8, 0.6, 0.4 and then 0.2. Because 0.25 is exact in binary, the last step
            /// lands exactly on the target after about 200 ms. The method is async void, so callers
            /// continue at once and cannot await the end.
            /// </summary>
            public async void Animate()
            {
                var toColor = "#51d2b7".GetColor();
                var fromColor = this.color;
                float t = 0;

                for (int i = 0; i < 4; i++)
                {
                    t += 0.25f;
                    color = Color.FromRgba(fromColor.R + t * (toColor.R - fromColor.R),
                                           fromColor.G + t * (toColor.G - fromColor.G),
                                           fromColor.B + t * (toColor.B - fromColor.B),
                                           fromColor.A + t * (toColor.A - fromColor.A));
                    // The border copies the fill on every step, so both finish on the same colour.
                    borderColor = color;
                    await Task.Delay(50);
                }
            }

            /// <summary>
            /// Same four-step blend as Animate, but it starts from the current borderColor and
            /// leaves the fill colour untouched.
            /// </summary>
            public async void AnimateBorder()
            {
                var toColor = "#18b99c".GetColor();
                var fromColor = this.borderColor;
                float t = 0;

                for (int i = 0; i < 4; i++)
                {
                    t += 0.25f;
                    borderColor = Color.FromRgba(fromColor.R + t * (toColor.R - fromColor.R),
                                           fromColor.G + t * (toColor.G - fromColor.G),
                                           fromColor.B + t * (toColor.B - fromColor.B),
                                           fromColor.A + t * (toColor.A - fromColor.A));
                    await Task.Delay(50);
                }
            }

            public CarouselItemAnswer(CarouselItem own, BaseContentPage content) : base(content)
            {
                owner = own;
            }
        }

        /// <summary>
        /// Display state for one question card: flags that drive visibility, the underlying
        /// QuestionItem, and the comment pop-in values scale and alpha.
        /// </summary>
        public class CarouselItem : BaseViewModel
        {
            bool _hasMultipleAnswers;
            public bool hasMultipleAnswers
            {
                get
                {
                    return _hasMultipleAnswers;
                }
                set
                {
                    SetProperty(ref _hasMultipleAnswers, value);
                }
            }

            bool _isFavorite;
            public bool isFavorite
            {
                get
                {
                   return _isFavorite; 
                }
                set
                {
                    SetProperty(ref _isFavorite, value);
                }
            }

            bool _hasComment;
            public bool hasComment
            {
                get
                {
                    return _hasComment;
                   
                }
                set
                {
                    SetProperty(ref _hasComment, value);
                }
            }

            bool _isSpecial;
            public bool isSpecial
            {
                get
                {
                    return _isSpecial;
                }
                set
                {
                    SetProperty(ref _isSpecial, value);
                }
            }

            bool _hasImage;
            public bool hasImage
            {
                get
                {
                    return _hasImage;
                }
                set
                {
                    SetProperty(ref _hasImage, value);
                }
            }

            QuestionItem _dataItem;
            public QuestionItem dataItem
            {
                get
                {
                    return _dataItem;
                }
                set
                {
                    SetProperty(ref _dataItem, value);
                }
            }

            int _errors;
            public int errors
            {
                get
                {
                    return _errors;
                }
                set
                {
                    SetProperty(ref _errors, value);
                }
            }

            int _number;
            public int number
            {
                get
                {
                    return _number;
                }
                set
                {
                    SetProperty(ref _number, value);
                }
            }

            Color _color;
            public Color color
            {
                get
                {
                    return _color;
                }
                set
                {
                    SetProperty(ref _color, value);
                }
            }

            bool _commentOpened;
            public bool commentOpened
            {
                get
                {
                    return _commentOpened;
                }
                set
                {
                    SetProperty(ref _commentOpened, value);
                    // Only a change to true starts the pop-in animation; setting false just stores
                    // the value.
                    if (_commentOpened)
                    {
                        OpenComment();
                    }
                }
            }

            float _scale = 1f;
            public float scale
            {
                get
                {
                    return _scale;
                }
                set
                {
                    SetProperty(ref _scale, value);
                }
            }

            float _commentScale = 1f;
            public float commentScale
            {
                get
                {
                    return _commentScale;
                }
                set
                {
                    SetProperty(ref _commentScale, value);
                }
            }

            float _commentAlfa = 1f;
            public float commentAlfa
            {
                get
                {
                    return _commentAlfa;
                }
                set
                {
                    SetProperty(ref _commentAlfa, value);
                }
            }

            /// <summary>
            /// Read fresh on each access from errors, so it is true for any count of 1 or more and
            /// is never stored.
            /// </summary>
            public bool showErrors => errors > 0;

            string _bottomString;
            public string bottomString
            {
                get
                {
                    return _bottomString;
                }
                // Assigns the field directly instead of going through SetProperty as the other
                // properties do.
                set{
                    _bottomString = value;
                }
            }

            List<CarouselItemAnswer> _answers = new List<CarouselItemAnswer>();
            /// <summary>
            /// Starts as an empty list, so reading it before any assignment yields no answers
            /// rather than null.
            /// </summary>
            public List<CarouselItemAnswer> answers{
                get{ 
                    return _answers;
                }
                set{
                    _answers = value;
                }
            }
           
            /// <summary>
            /// OpenComment runs after every toggle, on closing as well as opening. On opening, the
            /// commentOpened setter has already started it once, so two loops run and both step the
            /// same values.
            /// </summary>
            public void HandleHintToggle(){
                
                commentOpened = !commentOpened;
                OpenComment();
            }
           

            /// <summary>
            /// Restarts at scale 0.9 and alpha 0, then adds 0.01 and 0.1 per 10 ms tick. That takes
            /// about ten ticks, roughly 100 ms, and float rounding may add one more. Alpha can
            /// overshoot past 1 in that extra tick, so both values are snapped to exactly 1
            /// afterwards.
            /// </summary>
            async void OpenComment()
            {
                commentScale = 0.9f;
                commentAlfa = 0f;
                while (commentScale < 1f)
                {
                    commentScale += 0.01f;
                    commentAlfa += 0.1f;
                    await Task.Delay(10);
                }
                commentScale = 1f;
                commentAlfa = 1f;
            }

            public List<int> sortedRightAnswers;
            public MarathonQuestion marathonQuestion;
            public bool confirmed;
            public bool firstOpenned = true;
            /// <summary>
            /// The page is passed to the base constructor and also stored in contentPage.
            /// </summary>
            public CarouselItem(BaseContentPage content) : base(content)
            {
                this.contentPage = content;
            }
        }

        bool IsCurrent(Marathon c)
        {
            // Two marathons count as the same only when both dateCreated and name match
            // m_marathon.
            return c.dateCreated == m_marathon.dateCreated && c.name == m_marathon.name;
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            // The flag is saved before the message is awaited, so the tips appear only once, even
            // if the page is left while the message is open.
            if (!Prefs.carouselTipsShown)
            {
                Prefs.carouselTipsShown = true;
                await MessagePage.Show(Loc.Tr("carouseltipTitle"), Loc.Tr("carouseltipText"), Loc.Tr("intersitial_again"), true, 450);
            }

            if (!isEnd)
            {
                // Looks for the first question with zero recorded tries. It resumes only when that
                // question is not the first one. Tries of [2,1,0,0] give ind 2. [0,3,…] gives -1
                // because nothing was started, and when every question has tries, ind also stays
                // -1.
                int ind = -1;
                for (int i = 0; i < list.Count; i++)
                {
                    if (Prefs.GetItemTries(this.list[i].dataItem) == 0)
                    {
                        if (i > 0)
                        {
                            ind = i;
                        }
                        // The loop stops at the first untried question even when it is at index 0,
                        // so later untried items are never checked.
                        break;
                    }
                }
                // Asks the user before jumping; if they decline, the carousel stays where it is.
                if (ind > -1)
                {
                    var res = await DisplayAlert(Loc.Tr("Recover"), Loc.Tr("Do you want to continue from where you stoped?"), Loc.Tr("CommonYes"), Loc.Tr("CommonNo"));
                    if (res)
                    {
                        ScrollTo(ind, false, false);
                    }
                }
                else
                {
                    // Reached only when no resume was offered. On the resume path startTimer is
                    // not set here, whatever the user answers.
                    startTimer = true;

                }
            }
        }
    }
}
