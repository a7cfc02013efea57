using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using Xamarin.Essentials;
using teacher.module.Models;

namespace teacher.Services
{
    public interface IDataStore
    {
        Task<IEnumerable<QuestionItem>> GetItemsAsync(bool forceRefresh = false);
    }
}
