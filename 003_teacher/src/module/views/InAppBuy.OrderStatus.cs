/*
 * Polls a check-order endpoint every three seconds for the current order. Polling stops when the
 * order is paid, its status is 0, the page is hidden or the checking flag is cleared. A "1:value"
 * reply passes the value to LManager.RequestActivationX, stores the value and the returned session
 * in Prefs, marks the order Paid and saves it, then closes the page or shows dBRaAJtjxG. The
 * checking field both blocks a second concurrent poll and serves as the stop signal.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Acr.UserDialogs;
using teacher.Services;
using teacher.module.Models;
using teacher.module.Services;
using Xamarin.Forms;

namespace teacher.module.Views
{
    public partial class InAppBuy : BaseContentPage
    {
        async void CheckingOrderStatus()
        {
            // A call made while a poll is already running returns at once, so only one loop polls
            // at a time.
            if (checking)
            {
                return;
            }
            checking = true;
            // IsVisible and checking are re-read on every pass, so hiding the page or clearing
            // checking ends polling after the current wait.
            while (checking && order.status != OrderStatus.Paid && order.status != 0 && IsVisible)
            {
                try
                {
                    try
                    {
                        using (HttpRequestMessage httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, string.Format(ApiManager.CheckOrderURL, order.id, order.session.Trim())))
                        {
                            HttpResponseMessage httpResponseMessage = await new HttpClient().SendAsync(httpRequestMessage);
                            // Quotes are stripped first, so a JSON string reply such as "1:ABC"
                            // becomes 1:ABC before it is trimmed and parsed.
                            string str = (await httpResponseMessage.Content.ReadAsStringAsync()).Replace("\"", null);
                            if (httpResponseMessage.IsSuccessStatusCode)
                            {
                                string trim = str.Trim();
                                if (trim == "pending")
                                {
                                    // The continue still runs the finally block, so the next poll
                                    // waits three seconds. A non-success status code likewise just
                                    // waits and retries.
                                    continue;
                                }
                                string[] array = trim.Split(':');
                                // With 1:ABC, the split gives "1" and "ABC", the prefix parses to
                                // 1, and ABC becomes checkingStatus.
                                if (array.Length == 2 && int.TryParse(array[0], out var result) && result == 1)
                                {
                                    string checkingStatus = array[1];
                                    string text2 = await LManager.RequestActivationX(checkingStatus);
                                    if (text2 == null)
                                    {
                                        await DisplayAlert("Activation", "Activation failed.", "OK");
                                        // A null activation result leaves the order unpaid, so
                                        // polling resumes and activation is retried on the next
                                        // reply.
                                        continue;
                                    }
                                    Prefs.SetL(checkingStatus);
                                    Prefs.SetSession(text2);
                                    order.status = OrderStatus.Paid;
                                    order.Save();
                                    // When qnmahSG5DA is hidden, the short-circuit skips the
                                    // prompt and the page closes directly.
                                    bool flag = !qnmahSG5DA.IsVisible || await UserDialogs.Instance.ConfirmAsync("Purchase completed. Close this page?", null, "Yes", "No");
                                    if (flag)
                                    {
                                        await Navigation.PopModalAsync();
                                    }
                                    else
                                    {
                                        checking = false;
                                        dBRaAJtjxG.IsVisible = true;
                                    }
                                    // Returning here bypasses the reset at the end, so checking
                                    // stays true after the page is popped. The finally delay still
                                    // runs before the method returns.
                                    return;
                                }
                                string text3;
                                if (CheckForError(str, out text3))
                                {
                                    if (await DisplayAlert("Error", text3, "Get key", "Cancel"))
                                    {
                                        ClientExtensions.OpenURL(ApiManager.keyURL);
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Any exception from the request, activation or dialogs is reported, and
                        // the loop retries after the delay.
                        await DisplayAlert("Error", "Unable to check the order status.", "OK");
                    }
                }
                finally
                {
                    await Task.Delay(3000);
                }
            }
            checking = false;
        }
    }
}
