/*
 * Shows one cargo record as a list of name/value rows, with image thumbnails for the images
 * parameter. It also lets the user copy a row or the record's identity to the clipboard, or open
 * an image full-size. The constructor builds prmList from the record before setting BindingContext
 * to the page itself, so the XAML binds to dataItem and prmList. Image rows load their picture
 * from the MockDataStore file table each time their image property is read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Teacher.module.views;
using Teacher.module.viewModels;
using Teacher.module.services;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Controls.Xaml;
using System.Collections.ObjectModel;
using CommunityToolkit.Maui.Alerts;

namespace Teacher.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CargoSinglePage : BaseContentPage
    {
        CargoItem itemField;
        /// <summary>
        /// The setter goes through SetProperty so bindings see a new record; the prmList setter
        /// below raises no notification, so the constructor fills the existing collection instead
        /// of replacing it.
        /// </summary>
        public CargoItem dataItem
        {
            get { return itemField; }
            set { SetProperty(ref itemField, value); }
        }

        ObservableCollection<CargoParamItem> prmListField;
        public ObservableCollection<CargoParamItem> prmList
        {
            get { return prmListField; }
            set { prmListField = value; }
        }

        public CargoSinglePage(CargoItem item)
        {
            InitializeComponent();

            // This must come before any row is added, since rows go through the prmList getter and
            // would otherwise hit null.
            prmListField = new ObservableCollection<CargoParamItem>();

            dataItem = item;
            // The record keeps a back-reference to the page that shows it.
            dataItem.contentPage = this;
            // The UNID row always comes first, followed by the record's parameters in their
            // enumeration order.
            prmList.Add(new CargoParamItem(this) { name = "Номер", value = dataItem.UNID.ToString() });
            dataItem.parameters.ForEach(pr =>
            {
                var prm = new CargoParamItem(this) { name = pr.Key, value = pr.Value };
                prmList.Add(prm);
                // Only the parameter with exactly this name, and a value other than "-", gets
                // thumbnails. For example, "a.png, b.png," splits into "a.png" and " b.png", with
                // the trailing empty entry dropped. These become "images/a.png" and
                // "images/b.png", and isLast is true only on the second.
                if (prm.name == "Изображения" && prm.value != "-")
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(prm.value))
                        {
                            List<string> images = prm.value.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries).ToList();
                            for(int i = 0; i < images.Count; i++)
                                prm.images.Add(new CargoParamItemImage(this) { imageSrc = "images/" + images[i].Trim(), isLast = i + 1 == images.Count});
                        }
                    } catch
                    {
                        // On any exception the row keeps no images at all rather than a partial
                        // list.
                        prm.images.Clear();
                    }
                }
            });

            BindingContext = this;
        }

        /// <summary>
        /// View model for one thumbnail; isLast flags the final image in its row.
        /// </summary>
        public class CargoParamItemImage : BaseViewModel
        {
            public CargoParamItemImage(Teacher.module.views.BaseContentPage content) : base(content) { }

            public bool isLast { get; set; }
            public string imageSrc;
            public ImageSource image { get {
                    if (!string.IsNullOrEmpty(imageSrc))
                    {
                        try
                        {
                            // If no entry matches imageSrc, file stays null and the read
                            // throws; the catch turns that into a null image.
                            DependencyService.Get<MockDataStore>().files.TryGetValue(imageSrc, out MockDataStore.MockFile file);
                            // Each access to image reads the entry into a new stream, so the
                            // full-size page gets its own copy; the factory lambda returns the
                            // same stream, which is rewound only once here.
                            MemoryStream mstr = file.ConstructStream();
                            mstr.Position = 0;
                            return ImageSource.FromStream(() => mstr);
                        }
                        catch
                        {
                            return null;
                        }
                    }
                    else return null;
                } }

        }

        /// <summary>
        /// View model for one displayed row; images stays empty except on the image parameter row.
        /// </summary>
        public  class CargoParamItem : BaseViewModel
        {
            public CargoParamItem(Teacher.module.views.BaseContentPage pg) : base(pg)
            {
                images = new ObservableCollection<CargoParamItemImage>();
            }

            ObservableCollection<CargoParamItemImage> imagesField;
            public ObservableCollection<CargoParamItemImage> images { get { return imagesField; } set { imagesField = value; } }
            string nameField;
            public string name { get { return nameField; } set { nameField = value; } }
            string valueField;
            public string value { get { return valueField; } set { valueField = value; } }
        }

        private void OnClickedUNIDCopy(object c, EventArgs e)
        {
            MenuPage.rootPage.NavigateFromMenu(9);
        }

        private async void OnClickedParamValueCopy(object sender, EventArgs e)
        {
            // The tapped view's BindingContext must be a CargoParamItem or the cast throws.
            var l = ((CargoParamItem)((BindableObject)sender).BindingContext);

            await Clipboard.SetTextAsync(l.name + ": " + l.value);

            await Toast.Make("Скопировано").Show();
        }

        private void OnClickedImageItem(object c, EventArgs e)
        {
            var i = ((CargoParamItemImage)((BindableObject)c).BindingContext);

            // Reading image builds a fresh stream, so the full-size page does not share the
            // thumbnail's stream. A missing file yields a null source.
            Navigation.PushAsync(new ImagePage(i.image));
        }

        private async void OnClicked(object sender, EventArgs e)
        {
            // Copies the UNID and the record name, separated by one space.
            await Clipboard.SetTextAsync(string.Format("{0} {1}", dataItem.UNID, dataItem.name));

            await Toast.Make("Скопировано").Show();
        }
    }
}
