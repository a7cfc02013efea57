/*
 * Builds the carousel's bound list from question items: each question becomes a numbered
 * CarouselItem whose answers get a right or wrong flag from the question's right-answer indices
 * and, when allowed, are shuffled. Error counts and favorite flags come from Prefs, and the
 * favorite button writes back to it. Other handlers show an alert, open a menu entry or push a
 * modal comment page.
 */
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using teacher.module.Models;
using teacher.module.Services;
using teacher.module.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using static teacher.module.Extensions.UIExtensions;

namespace teacher.Views {
    public partial class CarouselPage : BaseContentPage {
        void Init(List<QuestionItem> collection) {
            try {
                List<CarouselItem> temp = new List<CarouselItem>();

                // Numbering starts at 1, so the third of ten questions gets number 3 and bottom
                // text "3 / 10".
                int index = 1;
                foreach (QuestionItem q in collection) {
                    CarouselItem item = new CarouselItem(this) {
                        number = index,
                        dataItem = q,                        
                        sortedRightAnswers = new List<int>(q.rightAnswers),
                        errors = Prefs.GetItemErrors(q),
                        hasImage = !string.IsNullOrEmpty(q.image),
                        hasComment = !string.IsNullOrEmpty(q.comment),
                        isSpecial = q.special,
                        hasMultipleAnswers = q.rightAnswers.Count > 1,
                        isFavorite = Prefs.GetItemFavorite(q),
                        bottomString = $"{index} / {collection.Count}",
                    };

                    // i is the answer's position before any shuffle, checked against rightAnswers
                    // to set isRight, so the flag moves with its answer.
                    int i = 0;
                    foreach (string answer in q.answers) {
                        item.answers.Add(new CarouselItemAnswer(item, this) {
                            color = GetColor("#FFFFFF"),
                            text = answer,
                            marked = false,
                            isRight = item.sortedRightAnswers.Contains(i),
                            borderColor = GetColor("#222222")
                        });
                        i++;
                    }

                    // Shuffling runs only when the question allows it and the randomize preference
                    // is on; otherwise sortedRightAnswers keeps the question's own order.
                    if (!item.dataItem.disableRandom && Prefs.randomizeAnswers) {
                        // Перемешивание ответов
                        Random random = new Random();
                        // Each position n is swapped with a random position k taken from the whole
                        // list.
                        for (int n = 0; n < item.answers.Count; n++) {
                            int k = random.Next(item.answers.Count);
                            if (k != n) {
                                var value = item.answers[n];
                                item.answers[n] = item.answers[k];
                                item.answers[k] = value;
                                item.answers = item.answers;
                            }
                        }

                        // Right indices are rebuilt from the shuffled list in ascending order: if
                        // the right answers start at positions 0 and 2 and end up at 3 and 1, the
                        // list becomes [1, 3].
                        item.sortedRightAnswers.Clear();
                        for (int n = 0; n < item.answers.Count; n++)
                            if (item.answers[n].isRight)
                                item.sortedRightAnswers.Add(n);
                    }

                    temp.Add(item);
                    index++;
                }

                // The whole list is replaced and the change is raised by name so bindings reload
                // it.
                list = new ObservableCollection<CarouselItem>(temp);
                OnPropertyChanged("list");
            } catch (Exception el) {
            } finally {
                // Runs both after success and after a caught exception.
                RefreshView();
            }
        }

        
        private void reportBtn_Clicked(object sender, EventArgs e) {
            UserDialogs.Instance.Alert(Title, "Функция еще не реализована", "OK");
        }

        void favoriteBtn_Clicked(object sender, EventArgs e) {
            // The tapped control's binding context is its CarouselItem.
            CarouselItem item = (CarouselItem)((BindableObject)sender).BindingContext;
            // Toggles the stored flag, then reads it back so the item shows what Prefs holds.
            Prefs.SetItemFavorite(item.dataItem, !Prefs.GetItemFavorite(item.dataItem));
            item.isFavorite = Prefs.GetItemFavorite(item.dataItem);
        }

        private void settings_Clicked(object sender, EventArgs e) => MenuPage.rootPage.NavigateFromMenu(9);

        private void commentBtn_Clicked(object sender, EventArgs e) {
            Navigation.PushModalAsync(new NavigationPage(new SuggestComment(cwMeVYFeaR.dataItem.id, cwMeVYFeaR.dataItem.question, cwMeVYFeaR.dataItem.getImage)));
        }
    }
}
