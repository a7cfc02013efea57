/*
 * Reports load completion through a callback taking a progress fraction and status text: at once
 * when the local JSON file exists, otherwise after a half-second delay.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using teacher.module.Services;
using teacher.Views;

namespace teacher.Services
{
    public class MockDataStore
    {
        public async Task LoadAll(Action<float, string> callback)
        {
            if (IsLocal())
            {
                callback(1f, "End 29");
                return;
            }

            await Task.Delay(500);

            callback(1f, "End");
        }

        bool IsLocal()
        {
            return File.Exists(MainPage.LocalJsonPath);
        }
    }
}
