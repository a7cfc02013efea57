/*
 * Declares an asynchronous source of question items, with an option to skip any cached data and
 * refresh.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using Microsoft.Maui.ApplicationModel;
using Teacher.module.models;

namespace Teacher.module.services
{
    public interface IDataStore
    {
        /// <summary>
        /// Passing true for forceRefresh asks for fresh data; the default false allows stored
        /// results.
        /// </summary>
        Task<IEnumerable<QuestionItem>> GetItemsAsync(bool forceRefresh = false);
    }
}
