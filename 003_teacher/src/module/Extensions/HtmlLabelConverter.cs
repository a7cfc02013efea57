/*
 * Turns marked-up text into a FormattedString with one span per section. ProcessString cuts the
 * text around asterisk-delimited runs, and Convert styles each section as bold, italic or plain.
 * Plain sections with a link get a shared tap command, which looks the link's page id up in the
 * data store's page list and pushes a WebPage on the root page's detail navigation.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Input;
using teacher.module.Models;
using teacher.module.Views;
using teacher.Services;
using teacher.Views;
using Xamarin.Forms;
namespace teacher.module.Extensions
{
    public class HtmlLabelConverter : IValueConverter
    {
        /// <summary>
        /// Created once per converter and shared by every link span it makes.
        /// </summary>
        private ICommand _tappedCommand;
        public HtmlLabelConverter()
        {
            _tappedCommand = new Command<string>((urlrequested) => {
                string[] ss = urlrequested.ToLower().Replace("wv://", "").Trim().Split('/');
                if (ss.Length>1)
                {
                    string id = ss[0].ToLower();

                    var config = DependencyService.Get<MockDataStore>().config;
                    PageItem item = config.allPages.Find(x => !string.IsNullOrEmpty(x.id) && x.id.ToLower() == id);
                    if (item !=null)
                    {
                        MenuPage.rootPage.Detail.Navigation.PushAsync(new WebPage(item, ss[1]));
                    }
                }
            });
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value yields the converter itself rather than a FormattedString.
            if (value == null)
                return this;

            Label l = null;
            // A Label passed as parameter only lends its font size to bold and italic spans.
            if (parameter is Label)
                l = (Label)parameter;

            var result = new Xamarin.Forms.FormattedString();

            var parts = ProcessString((string)value);
            foreach (var item in parts)
            {
                if (item.Type == "b")
                {
                    result.Spans.Add(makeBold(item, l));
                }
                else if (item.Type == "i")
                {
                    result.Spans.Add(makeItalic(item, l));
                }
                else
                {
                    result.Spans.Add(makeRegular(item));
                }
            }

            return result;
        }

        private Span makeRegular(StringSection item)
        {

            Span span = new Span
            {
                Text = item.Text
            };

            // Link is an empty string, not null, when no ◘ pair was found, so this check covers
            // both.
            if (!string.IsNullOrEmpty(item.Link))
            {
                span.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = _tappedCommand,
                    CommandParameter = item.Link
                });

                // Resource lookup that uses the dark_ key under a dark theme.
                span.TextColor = UIExtensions.GetColor("AccentColor");
                span.TextDecorations = TextDecorations.Underline;
            }

            return span;
        }

        private Span makeBold(StringSection item, Label l)
        {

            Span span = new Span
            {
                Text = item.Text,
                FontAttributes = FontAttributes.Bold,
            };

            if (l != null)
            {
                span.FontSize = l.FontSize;
            }
            return span;
        }

        private Span makeItalic(StringSection item, Label l)
        {
            Span span = new Span
            {
                Text = item.Text,
                FontAttributes = FontAttributes.Italic,
            };

            if (l != null)
            {
                span.FontSize = l.FontSize;
            }
            return span;
        }

        public IList<StringSection> ProcessString(string rawText)
        {
            // All five tags become the same "**" pair, so afterwards they only delimit sections;
            // [br] gives no line break.
            rawText = rawText.Replace("[b]", "**");
            rawText = rawText.Replace("[/b]", "**");

            rawText = rawText.Replace("[i]", "**");
            rawText = rawText.Replace("[/i]", "**");

            rawText = rawText.Replace("[br]", "**");

            // Lazily matches the text right after an asterisk up to the next asterisk. The
            // asterisks stay outside the match, and adjacent asterisks give empty matches.
            var matches = Regex.Matches(rawText, @"(?<=\*{1,2}).*?(?=\*{1,2})", RegexOptions.Singleline);
            List<StringSection> retVal = new List<StringSection>();
            int last_index = 0;
            foreach (Match m in matches)
            {
                // Text from the end of the previous match up to this match's start.
                retVal.Add(new StringSection()
                {
                    Text = rawText.Substring(last_index, m.Index - last_index)
                });

                last_index = (m.Index + m.Length);
                // Link is the text between the first two ◘ marks, and Text drops asterisks and ◘
                // marks. Type is the match's second character, or empty for matches of one
                // character or fewer.
                StringSection newSection = new StringSection()
                {
                    Link = Regex.Match(m.Value, @"(?<=◘).*?(?=◘)").Value,
                    Text = Regex.Replace(m.Value, @"((\*{1,2})|(◘))", String.Empty),
                    Type = m.Value.Length > 1 ? m.Value.Substring(1, 1) : string.Empty
                };
                retVal.Add(newSection);

            }

            // Trailing text after the last match; with no matches this is the whole string.
            retVal.Add(new StringSection()
            {
                Text = rawText.Substring(last_index)
            });

            return retVal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Type "b" or "i" picks bold or italic in Convert; any other value is plain.
        /// </summary>
        public class StringSection
        {
            public string Text { get; set; }
            public string Link { get; set; }
            public string Type { get; set; }
        }
    }
}
