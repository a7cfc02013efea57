/*
 * Builds a page that offers a fixed set of themed presets for creating a marathon. The constructor
 * fills the bindable `items` collection through LoadDefault and then binds the page to itself.
 * Each preset carries an async action that does the same steps. It keeps the config questions
 * whose parsed ids appear in the preset's id list and copies their ids into a new Marathon. It
 * then shuffles them, appends the marathon to the stored MarathonList, saves that list and pops
 * the page. HandleClick is the shared tap handler: it finds the preset behind the tapped view and
 * runs its action.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Teacher.module.extensions;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.viewModels;
using Application = Microsoft.Maui.Controls.Application;

namespace Teacher.module.views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MarathonSpecialThemesSelectorPage : BaseContentPage
{
    /// <summary>
    /// The list the page shows. It is filled once, in LoadDefault, and each element pairs display
    /// text and an image with the action that creates its marathon. Because it is an
    /// ObservableCollection, adding items later would still reach a bound list view.
    /// </summary>
    public ObservableCollection<MarathonSpecialThemesSelectorPageItem> items { get; set; } = new();

    /// <summary>
    /// Order matters here: XAML is loaded first so its controls exist, then the presets are added,
    /// and only then is the page set as its own binding context so bindings resolve against the
    /// `items` property.
    /// </summary>
    public MarathonSpecialThemesSelectorPage()
    {
        InitializeComponent();
        // Fills `items` before the binding context is set, so the first binding pass already sees
        // every preset.
        LoadDefault();

        // The XAML binds directly to this page's properties, so `items` must stay a public
        // property for those bindings to find it.
        this.BindingContext = this;
    }

    /// <summary>
    /// Adds one preset per theme, each built from the same template: a title and description for
    /// display, the shared menu image, and an async action with its own list of question ids. The
    /// actions only run when HandleClick invokes them, so nothing here touches storage or the
    /// question store.
    /// </summary>
    private void LoadDefault()
    {
        // Each preset item is constructed with the page instance, and the title given here is
        // reused verbatim as the created marathon's name.
        items.Add(new MarathonSpecialThemesSelectorPageItem(this)
        {
            title = "ВВП - Правила плавания",
            desc = "Создать Марафон по вопросам на Правила плавания по ВВП (без знаков, огней и т.д.).",
            action = async () =>
            {
                // The ids picked for this theme, as integers. They are compared with the question
                // ids after parsing, so their order here has no effect on the result.
                List<int> vals = new List<int>()
                {
                    49, 50, 51, 52, 53, 54, 56, 164, 190, 191, 192, 193, 194, 195, 197, 198, 199, 200, 201, 202, 203, 204,
                    206, 207, 208, 209, 210, 211, 212, 213, 214, 215, 216, 217, 218, 219, 220, 221, 222, 223, 224, 225,
                    226, 227, 228, 229, 230, 231, 232, 269, 272, 273, 274, 275, 279, 280, 282, 283, 285, 286, 288, 289,
                    290, 295, 307, 310
                };
                // Reads the current saved marathons fresh on every tap, so a marathon created by
                // an earlier tap is kept when this one is appended.
                MarathonList list = Prefs.GetMarathonList();
                // dateCreated stores DateTime.Now.Ticks, the local time in 100-nanosecond units
                // since 0001-01-01, so later marathons get larger values.
                Marathon newMarathon = new Marathon()
                {
                    name = "ВВП - Правила плавания",
                    dateCreated = DateTime.Now.Ticks
                };

                // Filters the loaded config questions by parsing each string id with int.Parse and
                // testing membership in vals. Parsing means "49" and "049" both match 49. An id
                // that isn't a plain integer makes int.Parse throw, which ends the action. FindAll
                // keeps config order, and ids in vals with no matching question are skipped
                // silently.
                List<QuestionItem> questionItems = DependencyService.Get<MockDataStore>().config.items.FindAll(x => vals.Contains(int.Parse(x.id)));
                // No match at all means the theme would produce an empty marathon. The user gets a
                // dialog instead, and the method returns before anything is added or saved.
                if (questionItems.Count == 0)
                {
                    MessagePage.ShowDialog("Пусто", "Похоже, здесь вопросов больше нет. Пожалуйста, выберите другую тему.", "ОК");
                    return;
                }

                // Only the id is copied into each MarathonQuestion. The marathon refers back to
                // the config questions by id rather than holding the question data.
                newMarathon.questions.AddRange(questionItems.ConvertAll(x =>
                    new MarathonQuestion()
                    {
                        id = x.id,
                    }));
                // Shuffle runs once on the complete question list, after AddRange, so its
                // reordering covers every selected question.
                newMarathon.questions.Shuffle();
                // The marathon joins the list read at the start of this action. Nothing is
                // persisted until SetMarathonList runs next.
                list.list.Add(newMarathon);


                // SetMarathonList is called synchronously before the page is popped, so the stored
                // list already includes the new marathon when navigation returns.
                Prefs.SetMarathonList(list);

                // Closes this selector after a marathon is created. The empty-result path returns
                // earlier and leaves the page open so another theme can be chosen.
                await Navigation.PopAsync();
            },
            image = ImageSource.FromFile("menu_category.png")
        });
        // Second preset; its action repeats the first one's steps with a different id list and
        // name.
        items.Add(new MarathonSpecialThemesSelectorPageItem(this)
        {
            title = "ВВП - Навигационные знаки",
            desc = "Создать Марафон по вопросам навигационной обстановки и знакам ВВП.",
            action = async () =>
            {
                // Larger id set for this theme. It includes a group of four-digit ids listed out
                // of numeric order, which is harmless because membership, not position, decides
                // selection.
                List<int> vals = new List<int>()
                {
                    34, 35, 36, 37, 38, 39, 40, 41, 46, 60, 61, 62, 63, 64, 65, 66, 67, 68, 69, 70, 71, 72, 73, 74, 75,
                    76, 77, 78, 79, 80, 81, 82, 83, 84, 85, 86, 87, 88, 89, 90, 91, 92, 93, 94, 95, 96, 97, 98, 99, 100,
                    101, 102, 103, 104, 105, 106, 107, 108, 109, 110, 111, 112, 113, 114, 115, 116, 117, 118, 119, 120,
                    121, 122, 123, 124, 125, 126, 127, 128, 129, 130, 131, 132, 133, 134, 135, 136, 137, 189, 233, 234,
                    235, 236, 237, 238, 239, 240, 241, 242, 243, 244, 245, 246, 247, 248, 249, 250, 251, 252, 253, 254,
                    255, 256, 257, 258, 259, 260, 261, 262, 263, 264, 265, 266, 1426, 1428, 1437, 1433, 1432, 1429, 1430,
                    1431, 1425, 1411, 1427, 1422
                };
                MarathonList list = Prefs.GetMarathonList();
                Marathon newMarathon = new Marathon()
                {
                    name = "ВВП - Навигационные знаки",
                    dateCreated = DateTime.Now.Ticks
                };
                // Same selection rule as the first preset: config order is kept, and ids that
                // match no question are ignored.
                List<QuestionItem> questionItems = DependencyService.Get<MockDataStore>().config.items.FindAll(x => vals.Contains(int.Parse(x.id)));
                if (questionItems.Count == 0)
                {
                    MessagePage.ShowDialog("Пусто", "Похоже, здесь вопросов больше нет. Пожалуйста, выберите другую тему.", "ОК");
                    return;
                }

                newMarathon.questions.AddRange(questionItems.ConvertAll(x =>
                    new MarathonQuestion()
                    {
                        id = x.id,
                    }));
                newMarathon.questions.Shuffle();
                list.list.Add(newMarathon);


                Prefs.SetMarathonList(list);

                await Navigation.PopAsync();
            },
            image = ImageSource.FromFile("menu_category.png")
        });
        // Third preset; same create-save-pop flow, differing only in title, description, name and
        // ids.
        items.Add(new MarathonSpecialThemesSelectorPageItem(this)
        {
            title = "ВВП - Сигнализация в темное время суток",
            desc = "Создать Марафон по вопросам сигнализации в темное время суток на ВВП.",
            action = async () =>
            {
                // Ids for this theme. A question is included only if its parsed id equals one of
                // these values.
                List<int> vals = new List<int>()
                {
                    138, 140, 142, 143, 144, 146, 147, 150, 151, 153, 157, 158, 159, 160, 162, 166, 168, 169, 170, 176,
                    177, 178, 180, 181, 183, 184, 185, 267, 268, 270, 271, 276, 277, 278, 281, 284, 287, 291, 292, 293,
                    294, 296, 297, 298, 301, 302, 303, 304, 305, 306, 308
                };
                MarathonList list = Prefs.GetMarathonList();
                Marathon newMarathon = new Marathon()
                {
                    name = "ВВП - Сигнализация в темное время суток",
                    dateCreated = DateTime.Now.Ticks
                };
                // If none of these ids exists in the loaded config, the empty dialog is shown and
                // the stored list is left unchanged.
                List<QuestionItem> questionItems = DependencyService.Get<MockDataStore>().config.items.FindAll(x => vals.Contains(int.Parse(x.id)));
                if (questionItems.Count == 0)
                {
                    MessagePage.ShowDialog("Пусто", "Похоже, здесь вопросов больше нет. Пожалуйста, выберите другую тему.", "ОК");
                    return;
                }

                newMarathon.questions.AddRange(questionItems.ConvertAll(x =>
                    new MarathonQuestion()
                    {
                        id = x.id,
                    }));
                newMarathon.questions.Shuffle();
                list.list.Add(newMarathon);


                Prefs.SetMarathonList(list);

                await Navigation.PopAsync();
            },
            image = ImageSource.FromFile("menu_category.png")
        });
        // Fourth preset, same flow.
        items.Add(new MarathonSpecialThemesSelectorPageItem(this)
        {
            title = "ВВП - Дневная визуальная сигнализация (знаки, флаги, щиты)",
            desc = "Создать Марафон по вопросам дневной визуальной сигнализации (знакам, флагам, щитам) на ВВП.",
            action = async () =>
            {
                // Id list for this theme. The value after 171 breaks the ascending run, but only
                // set membership matters.
                List<int> vals = new List<int>()
                {
                    42, 43, 44, 45, 47, 139, 141, 145, 148, 149, 152, 161, 163, 165, 171, 315,
                    182, 299, 1424, 1412
                };
                MarathonList list = Prefs.GetMarathonList();
                Marathon newMarathon = new Marathon()
                {
                    name = "ВВП - Дневная визуальная сигнализация (знаки, флаги, щиты)",
                    dateCreated = DateTime.Now.Ticks
                };
                List<QuestionItem> questionItems = DependencyService.Get<MockDataStore>().config.items.FindAll(x => vals.Contains(int.Parse(x.id)));
                if (questionItems.Count == 0)
                {
                    MessagePage.ShowDialog("Пусто", "Похоже, здесь вопросов больше нет. Пожалуйста, выберите другую тему.", "ОК");
                    return;
                }

                newMarathon.questions.AddRange(questionItems.ConvertAll(x =>
                    new MarathonQuestion()
                    {
                        id = x.id,
                    }));
                newMarathon.questions.Shuffle();
                list.list.Add(newMarathon);
                // Unlike the other presets, there is no blank gap before saving here, but the
                // order is the same: add to the list, then save, then pop.
                Prefs.SetMarathonList(list);

                await Navigation.PopAsync();
            },
            image = ImageSource.FromFile("menu_category.png")
        });
        // Fifth preset, same flow with its own ids.
        items.Add(new MarathonSpecialThemesSelectorPageItem(this)
        {
            title = "ВВП - Звуковые сигналы",
            desc = "Создать Марафон по вопросам на звуковые сигналы на ВВП.",
            action = async () =>
            {
                // A short id list. Because missing ids are skipped, this marathon can hold fewer
                // questions than values listed here.
                List<int> vals = new List<int>()
                {
                    48, 154, 155, 156, 167, 173, 174, 175, 179, 186, 187, 188,
                    300
                };
                MarathonList list = Prefs.GetMarathonList();
                Marathon newMarathon = new Marathon()
                {
                    name = "ВВП - Звуковые сигналы",
                    dateCreated = DateTime.Now.Ticks
                };
                List<QuestionItem> questionItems = DependencyService.Get<MockDataStore>().config.items.FindAll(x => vals.Contains(int.Parse(x.id)));
                if (questionItems.Count == 0)
                {
                    MessagePage.ShowDialog("Пусто", "Похоже, здесь вопросов больше нет. Пожалуйста, выберите другую тему.", "ОК");
                    return;
                }

                newMarathon.questions.AddRange(questionItems.ConvertAll(x =>
                    new MarathonQuestion()
                    {
                        id = x.id,
                    }));
                newMarathon.questions.Shuffle();
                list.list.Add(newMarathon);


                Prefs.SetMarathonList(list);

                await Navigation.PopAsync();
            },
            image = ImageSource.FromFile("menu_category.png")
        });
        // Sixth preset, same flow.
        items.Add(new MarathonSpecialThemesSelectorPageItem(this)
        {
            title = "ВВП - Условные обозначения на картах",
            desc = "Создать Марафон по вопросам на условные обозначения на картах ВВП.",
            action = async () =>
            {
                // A contiguous run of ids for this theme.
                List<int> vals = new List<int>()
                {
                    464, 465, 466, 467, 468, 469, 470, 471, 472, 473, 474, 475, 476, 477, 478
                };
                MarathonList list = Prefs.GetMarathonList();
                Marathon newMarathon = new Marathon()
                {
                    name = "ВВП - Условные обозначения на картах",
                    dateCreated = DateTime.Now.Ticks
                };
                List<QuestionItem> questionItems = DependencyService.Get<MockDataStore>().config.items.FindAll(x => vals.Contains(int.Parse(x.id)));
                if (questionItems.Count == 0)
                {
                    MessagePage.ShowDialog("Пусто", "Похоже, здесь вопросов больше нет. Пожалуйста, выберите другую тему.", "ОК");
                    return;
                }

                newMarathon.questions.AddRange(questionItems.ConvertAll(x =>
                    new MarathonQuestion()
                    {
                        id = x.id,
                    }));
                newMarathon.questions.Shuffle();
                list.list.Add(newMarathon);


                Prefs.SetMarathonList(list);

                await Navigation.PopAsync();
            },
            image = ImageSource.FromFile("menu_category.png")
        });
        // Seventh preset; it opens the group whose titles begin with a different prefix, but its
        // action is identical in structure.
        items.Add(new MarathonSpecialThemesSelectorPageItem(this)
        {
            title = "МП - МППСС-72",
            desc = "Создать Марафон по вопросам на МППСС-72 (без знаков, огней и т.д.).",
            action = async () =>
            {
                // The last four ids are lower than the ones before them. FindAll still returns
                // matches in config order. For example, if the config holds 884 before 930, 884
                // comes first in questionItems before the shuffle.
                List<int> vals = new List<int>()
                {
                    875, 877, 879, 882, 883, 886, 891, 892, 896, 899, 900, 902, 906, 907, 909, 910, 911, 912, 913, 914,
                    918, 922, 924, 930, 884, 889, 897, 903
                };
                MarathonList list = Prefs.GetMarathonList();
                Marathon newMarathon = new Marathon()
                {
                    name = "МП - МППСС-72",
                    dateCreated = DateTime.Now.Ticks
                };

                // Same parse-and-filter step; a non-numeric id anywhere in config.items would
                // throw here just as in the other presets.
                List<QuestionItem> questionItems = DependencyService.Get<MockDataStore>().config.items.FindAll(x => vals.Contains(int.Parse(x.id)));
                if (questionItems.Count == 0)
                {
                    MessagePage.ShowDialog("Пусто", "Похоже, здесь вопросов больше нет. Пожалуйста, выберите другую тему.", "ОК");
                    return;
                }

                newMarathon.questions.AddRange(questionItems.ConvertAll(x =>
                    new MarathonQuestion()
                    {
                        id = x.id,
                    }));
                newMarathon.questions.Shuffle();
                list.list.Add(newMarathon);


                Prefs.SetMarathonList(list);

                await Navigation.PopAsync();
            },
            image = ImageSource.FromFile("menu_category.png")
        });
        // Eighth preset, same flow.
        items.Add(new MarathonSpecialThemesSelectorPageItem(this)
        {
            title = "МП - Навигационные знаки",
            desc = "Создать Марафон по вопросам на навигационные знаки МП.",
            action = async () =>
            {
                // Mixes three-digit and four-digit ids; each is matched against the parsed config
                // id independently.
                List<int> vals = new List<int>()
                {
                    827, 828, 829, 830, 831, 832, 833, 847, 848, 849, 850, 853, 854, 855, 856, 857, 858, 859, 866,
                    1127, 1442, 1441, 1448, 1446, 1444, 1443, 1449, 1452, 1451
                };
                MarathonList list = Prefs.GetMarathonList();
                Marathon newMarathon = new Marathon()
                {
                    name = "МП - Навигационные знаки",
                    dateCreated = DateTime.Now.Ticks
                };
                List<QuestionItem> questionItems = DependencyService.Get<MockDataStore>().config.items.FindAll(x => vals.Contains(int.Parse(x.id)));
                if (questionItems.Count == 0)
                {
                    MessagePage.ShowDialog("Пусто", "Похоже, здесь вопросов больше нет. Пожалуйста, выберите другую тему.", "ОК");
                    return;
                }

                newMarathon.questions.AddRange(questionItems.ConvertAll(x =>
                    new MarathonQuestion()
                    {
                        id = x.id,
                    }));
                newMarathon.questions.Shuffle();
                list.list.Add(newMarathon);


                Prefs.SetMarathonList(list);

                await Navigation.PopAsync();
            },
            image = ImageSource.FromFile("menu_category.png")
        });
        // Ninth preset, same flow.
        items.Add(new MarathonSpecialThemesSelectorPageItem(this)
        {
            title = "МП - Сигнализация в темное время суток",
            desc = "Создать Марафон по вопросам сигнализации в темное время суток на МП.",
            action = async () =>
            {
                // The final value is much lower than the rest of this list; the filter treats it
                // like any other member.
                List<int> vals = new List<int>()
                {
                    822, 823, 824, 825, 826, 834, 835, 836, 844, 845, 846, 862, 863, 864, 865, 867, 868, 869, 876, 878, 
                    880, 881, 887, 888, 890, 893, 894, 898, 901, 904, 908, 915, 916, 917, 919, 921, 926, 927, 928, 929, 
                    931, 932, 329
                };
                MarathonList list = Prefs.GetMarathonList();
                Marathon newMarathon = new Marathon()
                {
                    name = "МП - Сигнализация в темное время суток",
                    dateCreated = DateTime.Now.Ticks
                };
                List<QuestionItem> questionItems = DependencyService.Get<MockDataStore>().config.items.FindAll(x => vals.Contains(int.Parse(x.id)));
                if (questionItems.Count == 0)
                {
                    MessagePage.ShowDialog("Пусто", "Похоже, здесь вопросов больше нет. Пожалуйста, выберите другую тему.", "ОК");
                    return;
                }

                newMarathon.questions.AddRange(questionItems.ConvertAll(x =>
                    new MarathonQuestion()
                    {
                        id = x.id,
                    }));
                newMarathon.questions.Shuffle();
                list.list.Add(newMarathon);


                Prefs.SetMarathonList(list);

                await Navigation.PopAsync();
            },
            image = ImageSource.FromFile("menu_category.png")
        });
        // Tenth preset, same flow.
        items.Add(new MarathonSpecialThemesSelectorPageItem(this)
        {
            title = "МП - Дневная визуальная сигнализация (знаки, флаги, щиты)",
            desc = "Создать Марафон по вопросам на дневную визуальную сигнализацию (знаки, флаги, щиты) на МП.",
            action = async () =>
            {
                // Id list for this theme, matched by value only.
                List<int> vals = new List<int>()
                {
                    821, 837, 838, 839, 840, 841, 842, 843, 851, 852, 860, 861, 870, 871, 872, 873, 874, 885, 895, 905,
                    920, 923, 925
                };
                MarathonList list = Prefs.GetMarathonList();
                Marathon newMarathon = new Marathon()
                {
                    name = "МП - Дневная визуальная сигнализация (знаки, флаги, щиты)",
                    dateCreated = DateTime.Now.Ticks
                };
                List<QuestionItem> questionItems = DependencyService.Get<MockDataStore>().config.items.FindAll(x => vals.Contains(int.Parse(x.id)));
                if (questionItems.Count == 0)
                {
                    MessagePage.ShowDialog("Пусто", "Похоже, здесь вопросов больше нет. Пожалуйста, выберите другую тему.", "ОК");
                    return;
                }

                newMarathon.questions.AddRange(questionItems.ConvertAll(x =>
                    new MarathonQuestion()
                    {
                        id = x.id,
                    }));
                newMarathon.questions.Shuffle();
                list.list.Add(newMarathon);


                Prefs.SetMarathonList(list);

                await Navigation.PopAsync();
            },
            image = ImageSource.FromFile("menu_category.png")
        });
        // Eleventh preset, same flow.
        items.Add(new MarathonSpecialThemesSelectorPageItem(this)
        {
            title = "МП - Навигационные задачи",
            desc = "Создать Марафон по вопросам на навигационные задачи МП.",
            action = async () =>
            {
                // The trailing value sits below the preceding ones, so list position does not
                // affect which questions are chosen.
                List<int> vals = new List<int>()
                {
                    1068, 1069, 1070, 1071, 1072, 1073, 1074, 1075, 1076, 1077, 1078, 1079, 1080, 1081, 1082, 1083, 1084,
                    1085, 1114, 1120, 1125, 1126, 1088
                };
                MarathonList list = Prefs.GetMarathonList();
                Marathon newMarathon = new Marathon()
                {
                    name = "МП - Навигационные задачи",
                    dateCreated = DateTime.Now.Ticks
                };
                List<QuestionItem> questionItems = DependencyService.Get<MockDataStore>().config.items.FindAll(x => vals.Contains(int.Parse(x.id)));
                if (questionItems.Count == 0)
                {
                    MessagePage.ShowDialog("Пусто", "Похоже, здесь вопросов больше нет. Пожалуйста, выберите другую тему.", "ОК");
                    return;
                }

                newMarathon.questions.AddRange(questionItems.ConvertAll(x =>
                    new MarathonQuestion()
                    {
                        id = x.id,
                    }));
                newMarathon.questions.Shuffle();
                list.list.Add(newMarathon);


                Prefs.SetMarathonList(list);

                await Navigation.PopAsync();
            },
            image = ImageSource.FromFile("menu_category.png")
        });




        // Twelfth preset; it starts the last group of themes, again with the same action body.
        items.Add(new MarathonSpecialThemesSelectorPageItem(this)
        {
            title = "Маломерное моторное судно - Узлы",
            desc = "Создать марафон по вопросам по узлам для маломерных моторных судов.",
            action = async () =>
            {
                // Four-digit ids for this theme; matching still goes through int.Parse on each
                // config id.
                List<int> vals = new List<int>()
                {
                    2231, 2399, 2404, 2405, 2419, 2420, 2421, 2422, 2423, 2424, 2425, 2426, 2427, 2428, 2429,
                    2430, 2431, 2432, 2433, 2434, 2435, 2436, 2437, 2438
                };
                MarathonList list = Prefs.GetMarathonList();
                Marathon newMarathon = new Marathon()
                {
                    name = "Маломерное моторное судно - Узлы",
                    dateCreated = DateTime.Now.Ticks
                };
                List<QuestionItem> questionItems = DependencyService.Get<MockDataStore>().config.items.FindAll(x => vals.Contains(int.Parse(x.id)));
                if (questionItems.Count == 0)
                {
                    MessagePage.ShowDialog("Пусто", "Похоже, здесь вопросов больше нет. Пожалуйста, выберите другую тему.", "ОК");
                    return;
                }

                newMarathon.questions.AddRange(questionItems.ConvertAll(x =>
                    new MarathonQuestion()
                    {
                        id = x.id,
                    }));
                newMarathon.questions.Shuffle();
                list.list.Add(newMarathon);


                Prefs.SetMarathonList(list);

                await Navigation.PopAsync();
            },
            image = ImageSource.FromFile("menu_category.png")
        });
        // Last preset, same flow.
        items.Add(new MarathonSpecialThemesSelectorPageItem(this)
        {
            title = "Маломерное парусное судно - Узлы",
            desc = "Создать марафон по вопросам по узлам для маломерных парусных судов.",
            action = async () =>
            {
                // Final id list. Any value with no matching config question is dropped without
                // notice.
                List<int> vals = new List<int>()
                {
                    2675, 2858, 2864, 2865, 2876, 2877, 2878, 2879, 2880, 2881, 2882, 2883, 2884, 2885, 2886,
                    2887, 2888, 2889, 2890, 2891, 2892, 2893, 2894, 2895, 2896, 2897, 2898, 2899, 2900, 2901, 2902, 2903
                };
                MarathonList list = Prefs.GetMarathonList();
                Marathon newMarathon = new Marathon()
                {
                    name = "Маломерное парусное судно - Узлы",
                    dateCreated = DateTime.Now.Ticks
                };
                List<QuestionItem> questionItems = DependencyService.Get<MockDataStore>().config.items.FindAll(x => vals.Contains(int.Parse(x.id)));
                if (questionItems.Count == 0)
                {
                    MessagePage.ShowDialog("Пусто", "Похоже, здесь вопросов больше нет. Пожалуйста, выберите другую тему.", "ОК");
                    return;
                }

                newMarathon.questions.AddRange(questionItems.ConvertAll(x =>
                    new MarathonQuestion()
                    {
                        id = x.id,
                    }));
                newMarathon.questions.Shuffle();
                list.list.Add(newMarathon);


                Prefs.SetMarathonList(list);

                // As in every preset, the page is popped only after the updated list has been
                // saved.
                await Navigation.PopAsync();
            },
            image = ImageSource.FromFile("menu_category.png")
        });
    }


    /// <summary>
    /// Shared tap handler for the preset views. It casts the sender to BindableObject and its
    /// BindingContext to the item type, so a sender bound to anything else throws an
    /// InvalidCastException. The `?.` skips an item whose action is null. The action is invoked
    /// without being awaited, so this handler returns while the marathon is still being created.
    /// </summary>
    private void HandleClick(object sender, EventArgs e)
    {
        ((MarathonSpecialThemesSelectorPageItem)((BindableObject)sender).BindingContext).action?.Invoke();
    }
}
