/*
 * Builds a statistics page that turns the per-day records from Prefs into two horizontally
 * scrolling line charts, one for the share of correct answers and one for minutes studied, plus
 * text totals for time, answers, average questions per day and finished exams. The constructor
 * computes everything once through RebuildCharts and keeps the charts in fields. OnAppearing
 * colours them from theme resources, attaches them to the views, animates them and scrolls to the
 * newest day. The font-size event is subscribed in OnAppearing and removed in OnDisappearing.
 * HandleShare reads the already-formatted strings back to build a share message.
 */
#nullable disable warnings
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Extensions;
using CommunityToolkit.Maui.Storage;
using CommunityToolkit.Maui.Views;
using Microcharts;
using Microsoft.Maui.Devices;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using SkiaSharp;
using System;
using System.Linq;
using System.Threading.Tasks;
using Teacher.module.models;
using Teacher.module.extensions;
using Teacher.module.services;
using System.Collections.Generic;

namespace Teacher.module.views;

public partial class StatisticsPage : BaseContentPage
{

    #region Properties

    public bool showAnswersChart
    {
        get => m_showAnswersChart;
        set { m_showAnswersChart = value; OnPropertyChanged(); }
    }
    private bool m_showAnswersChart = false;

    public bool showTimeChart
    {
        get => m_showTimeChart;
        set { m_showTimeChart = value; OnPropertyChanged(); }
    }
    private bool m_showTimeChart = false;

    public int? valueFontSize {
        // Scales the base size of 24 by mainFontSize relative to 16, so a main font size of 20
        // gives 30. There is no backing field, so bindings see a new value only when
        // HandleMainFontSizeChanged raises the change.
        get => (int)(24 * mainFontSize / 16f); // default = 24
    }

    public string timeSpent {
        get => m_timeSpent;
        set { m_timeSpent = value; OnPropertyChanged(); }
    }
    string m_timeSpent;

    public string timeSpentSub {
        get => m_timeSpentSub;
        set { m_timeSpentSub = value; OnPropertyChanged(); }
    }
    string m_timeSpentSub;

    public string timeSpent2 {
        get => m_timeSpent2;
        set { m_timeSpent2 = value; OnPropertyChanged(); }
    }
    string m_timeSpent2;


    public string tapsSpent {
        get => m_tapsSpent;
        set { m_tapsSpent = value; OnPropertyChanged(); }
    }
    string m_tapsSpent;

    public string tapsSpentSub {
        get => m_tapsSpentSub;
        set { m_tapsSpentSub = value; OnPropertyChanged(); }
    }
    string m_tapsSpentSub;


    public string examFinished {
        get => m_examFinished;
        set { m_examFinished = value; OnPropertyChanged(); }
    }
    string m_examFinished;

    public string questionsPerDay {
        get => m_questionsPerDay;
        set { m_questionsPerDay = value; OnPropertyChanged(); }
    }
    string m_questionsPerDay;

    /// <summary>
    /// Kept as fields so OnAppearing can recolour the charts and attach them to their views on
    /// every visit after the constructor has built them.
    /// </summary>
    private LineChart _answersChart;
    private LineChart _timeChart;

    #endregion

    #region Init

    public StatisticsPage()
    {
        InitializeComponent();

        // Read once at construction, so this value does not change while the page instance lives.
        examFinished = Prefs.examFinished.ToString();
        BindingContext = this;
        // Must follow InitializeComponent, because RebuildCharts sets WidthRequest on the named
        // chart views.
        RebuildCharts();
    }

    private void RebuildCharts()
    {
        List<ChartEntry> answersEntries = new List<ChartEntry>();
        List<ChartEntry> timeEntries = new List<ChartEntry>();
        var stats = Prefs.GetDailyStats();
        DateTime minDateTime = DateTime.Now;
        DateTime maxDateTime = new DateTime(0);
        // Finds the earliest and latest recorded day. With no stats, min stays at now and max at
        // the zero date, so the day loop below never runs.
        foreach(var i in stats) {
            minDateTime = minDateTime < i.Key ? minDateTime : i.Key;
            maxDateTime = maxDateTime > i.Key ? maxDateTime : i.Key;
        }
        int questionsSum = 0;
        int secondsSum = 0;
        // Steps one day at a time from the first to the last recorded day, so every calendar day
        // gets exactly one entry in each chart and the x axis has no gaps.
        for(var i = minDateTime; i <= maxDateTime; i += new TimeSpan(1, 0, 0, 0)) {
            if(stats.TryGetValue(i, out Prefs.DailyStats iStats)) {
                var doneIStats = iStats.errorCount + iStats.doneCount;
                questionsSum += doneIStats;
                secondsSum += iStats.secondsSpent;
                // A day that is recorded but has zero seconds is drawn like a missing day, with
                // value 0 and an empty value label.
                if(iStats.secondsSpent > 0) {
                    if(doneIStats > 0) {
                        // Percentage of answers that were done rather than errors, truncated by
                        // the int cast. For example, 7 done and 3 errors give 7/10*100 = 70, shown
                        // as "70%".
                        int correctAnswer = (int)((float)iStats.doneCount / (float)doneIStats * 100);
                        answersEntries.Add(new ChartEntry(correctAnswer) {
                            Label = i.ToString("d MMM"),
                            ValueLabel = correctAnswer + "%",
                        });
                    } else {
                        answersEntries.Add(new ChartEntry(0) {
                            Label = i.ToString("d MMM"),
                            ValueLabel = "0%",
                        });
                    }
                    // Integer division gives whole minutes, so 150 seconds plot as 2 and are
                    // labelled "2′".
                    timeEntries.Add(new ChartEntry(iStats.secondsSpent / 60) {
                        Label = i.ToString("d MMM"),
                        ValueLabel = iStats.secondsSpent / 60 + "′",
                    });
                } else {
                    timeEntries.Add(new ChartEntry(0) {
                        Label = i.ToString("d MMM"),
                        ValueLabel = "",
                    });
                    answersEntries.Add(new ChartEntry(0) {
                        Label = i.ToString("d MMM"),
                        ValueLabel = "",
                    });
                }
            } else {
                answersEntries.Add(new ChartEntry(0) {
                    Label = i.ToString("d MMM"),
                    ValueLabel = "",
                });
                timeEntries.Add(new ChartEntry(0) {
                    Label = i.ToString("d MMM"),
                    ValueLabel = "",
                });
            }
        }
        // Average over every calendar day from the first to the last recorded day, gaps included,
        // so idle days lower it. Example: 30 answers across a 3-day span with one empty day gives
        // 10. With no stats the loop adds nothing and the average is shown as 0.
        questionsPerDay = timeEntries.Count > 0 ? ((int)Math.Round((float)questionsSum / timeEntries.Count)).ToString() : "0";

        // The legacy total is added only to the displayed sum, after the per-day charts and the
        // daily average are computed, so it never shows in either chart.
        secondsSum += Prefs.deprecatedTimeSpentInSec;
        // Total hours rounded to one decimal. Above one hour the whole part and the fraction are
        // split into timeSpent and timeSpent2. For example, 5400 seconds give 1.5, shown as "1"
        // and ".5".
        double hs = Math.Round(secondsSum / 60f / 60f, 1);
        if(hs > 1) {
            this.timeSpent = Math.Truncate(hs).ToString("0");
            double dr = hs - Math.Truncate(hs);
            this.timeSpent2 = dr.ToString(".#");
            int h = (int)hs;
            this.timeSpentSub = " часов";
            // The unit word form is chosen from the last digit of the whole hours: one form for 1,
            // another for 2 to 4, and the default for the rest.
            if(h % 10 == 1) {
                this.timeSpentSub = " час";
            } else if(h % 10 == 2 || h % 10 == 3 || h % 10 == 4) {
                this.timeSpentSub = " часа";
            }
        } else {
            // At one hour or less the same split is done in minutes, rounded to one decimal. For
            // example, 1800 seconds give 30.0.
            float min = (float)Math.Round(secondsSum / 60f, 1);
            this.timeSpent = Math.Truncate(min).ToString("0");
            this.timeSpent2 = (min - Math.Truncate(min)).ToString(".#");
            // The word form is picked from the unrounded minute count, so the 1 and 2 to 4
            // branches match only when the seconds total is a whole number of minutes.
            float m = secondsSum / 60f;
            this.timeSpentSub = " минут";
            if(m % 10 == 1) {
                this.timeSpentSub = " минуту";
            } else if(m % 10 == 2 || m % 10 == 3 || m % 10 == 4) {
                this.timeSpentSub = " минуты";
            }
        }

        // Legacy taps are added so the answer total also covers counts recorded outside the daily
        // stats. The word form is chosen by the last digit, as above.
        questionsSum += Prefs.deprecatedTapsSpent;
        this.tapsSpent = questionsSum.ToString();
        this.tapsSpentSub = " раз";
        if(questionsSum % 10 == 2 || questionsSum % 10 == 3 || questionsSum % 10 == 4) {
            this.tapsSpentSub = " раза";
        }


        // Chart text sizes scale with mainFontSize relative to 16 and with the display density
        // reported by the device.
        float density = (float)(0.3787878787878788 * DeviceDisplay.Current.MainDisplayInfo.Density);
        if(answersEntries.Count > 0) {
            _answersChart = new LineChart() {
                ValueLabelOption = ValueLabelOption.TopOfChart,
                ValueLabelTextSize = 40 * (float)mainFontSize / 16f * density,
                LabelTextSize = 40 * (float)mainFontSize / 16f * density,
                LabelOrientation = Orientation.Horizontal,
                ValueLabelOrientation = Orientation.Horizontal,
                ShowYAxisLines = true,
                Entries = answersEntries,
            };
            // Each day gets about 60 units of width, scaled by font size, with at least 200. For
            // example, 10 days at font size 16 give 600, wider than the screen, so the surrounding
            // scroll view pans.
            answersComponentChart.WidthRequest = Math.Max(200, answersEntries.Count * 60 * (float)mainFontSize / 16f);
            this.showAnswersChart = true;
        } else {
            this.showAnswersChart = false;
        }

        if(timeEntries.Count > 0) {
            _timeChart = new LineChart() {
                ValueLabelOption = ValueLabelOption.TopOfChart,
                ValueLabelTextSize = 40 * (float)mainFontSize / 16f * density,
                LabelTextSize = 40 * (float)mainFontSize / 16f * density,
                LabelOrientation = Orientation.Horizontal,
                ValueLabelOrientation = Orientation.Horizontal,
                ShowYAxisLines = true,

                Entries = timeEntries
            };
            this.timeComponentChart.WidthRequest = Math.Max(200, timeEntries.Count * 60 * (float)this.mainFontSize / 16f);
            this.showTimeChart = true;
        } else {
            this.showTimeChart = false;
        }
    }

    #endregion

    #region Handlers

    /// <summary>
    /// Colours are reapplied from theme resources each time the page appears, so a theme change
    /// made between visits shows on the existing charts without rebuilding them.
    /// </summary>
    protected override void OnAppearing()
    {
        base.OnAppearing();

        Prefs.onMainFontSizeChanged += HandleMainFontSizeChanged;

        var mainColor = new SKColor((uint)UIExtensions.GetColor("TextMain").ToInt());
        var bgColor = new SKColor((uint)UIExtensions.GetColor("QuestionWindowColor").ToInt());

        // The Series check skips recolouring when the chart has no series. A chart that was never
        // built stays null, so this block is skipped too.
        if(_answersChart != null && _answersChart.Series != null) {
            this._answersChart.Series.First().Color = mainColor;
            this._answersChart.Series.First().OtherColor = mainColor;
            this._answersChart.LabelColor = mainColor;
            this._answersChart.Entries.ForEach(e => {
                e.Color = mainColor;
                e.ValueLabelColor = mainColor;
                e.TextColor = mainColor;
                e.OtherColor = mainColor;
            });
            this._answersChart.BackgroundColor = bgColor;
            this._answersChart.YAxisTextPaint.Color = mainColor;
            this._answersChart.YAxisTextPaint.ColorF = mainColor;
            this.answersComponentChart.Chart = _answersChart;
            // Animation is only started when none is running, so repeated appearances do not
            // restart it midway.
            if(!this.answersComponentChart.Chart.IsAnimating) {
                answersComponentChart.Chart.AnimateAsync(true);
            }
        }
        if(_timeChart != null && _timeChart.Series != null) {
            this._timeChart.Series.First().Color = mainColor;
            this._timeChart.Series.First().OtherColor = mainColor;
            this._timeChart.LabelColor = mainColor;
            this._timeChart.Entries.ForEach(e => {
                e.Color = mainColor;
                e.ValueLabelColor = mainColor;
                e.TextColor = mainColor;
                e.OtherColor = mainColor;
            });
            this._timeChart.BackgroundColor = bgColor;
            this._timeChart.YAxisTextPaint.Color = mainColor;
            this.timeComponentChart.Chart = _timeChart;
            if(!this.timeComponentChart.Chart.IsAnimating) {
                timeComponentChart.Chart.AnimateAsync(true);
            }
        }

        ScrollToEndCharts();
    }

    /// <summary>
    /// The one-second delay gives the charts time to lay out before scrolling, so the end position
    /// reflects their full width and the latest day is visible. The method is async void, so
    /// OnAppearing does not wait for it.
    /// </summary>
    async void ScrollToEndCharts() {
        await Task.Delay(1000);
        if(_answersChart != null && _answersChart.Series != null) {
            answersScroll.ScrollToAsync(answersComponentChart, ScrollToPosition.End, true);
        }
        if(_timeChart != null && _timeChart.Series != null) {
            timeScroll.ScrollToAsync(timeComponentChart, ScrollToPosition.End, true);
        }
    }

    /// <summary>
    /// Only the bound value font size is refreshed; the chart text sizes and widths stay as they
    /// were set in RebuildCharts.
    /// </summary>
    private void HandleMainFontSizeChanged(object sender, EventArgs e) {
        OnPropertyChanged("valueFontSize");
    }

    protected override void OnDisappearing()
    {
        // Paired with the subscription in OnAppearing, so each visible period holds exactly one
        // handler.
        Prefs.onMainFontSizeChanged -= HandleMainFontSizeChanged;

        base.OnDisappearing();
    }

    /// <summary>
    /// Builds the message from the strings RebuildCharts already formatted. For example, the total
    /// time is timeSpent, timeSpent2 and the unit joined as "1.5" plus the hour word. The text is
    /// handed to the platform share sheet inside CallFilter.Call.
    /// </summary>
    async void HandleShare(object sender, System.EventArgs e) {
        await CallFilter.Call(this, 1, async () => {
            string text = "Моя статистика:\n";
            text += "Общее время: " + timeSpent + timeSpent2 + timeSpentSub + "\n";
            text += "Всего ответов: " + tapsSpent + "\n";
            text += "Скорость обучения: " + questionsPerDay + " вопр./день\n";
            text += "Экзаменов пройдено: " + examFinished + "\n\n";
            text += "Приложение \"" + AppInfo.Name + "\" от ПримерСофт";
            ShareTextRequest request = new ShareTextRequest {
                Text = text,
                Title = "Статистика обучения в приложении \"" + AppInfo.Name + "\" от ПримерСофт"
            };
            await Share.RequestAsync(request);
        });
    }
    #endregion
}
