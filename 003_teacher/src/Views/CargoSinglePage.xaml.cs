using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using teacher.Models;
using teacher.module.Views;
using teacher.ViewModels;
using teacher.Services;
using Ionic.Zip;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using System.Collections.ObjectModel;
using Acr.UserDialogs;

namespace teacher.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CargoSinglePage : BaseContentPage
    {
        CargoItem itemField;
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

            prmListField = new ObservableCollection<CargoParamItem>();

            dataItem = item;
            // The item keeps a back reference to this page, which outlives the constructor.
            dataItem.contentPage = this;
            // The ID row is always first, so every page has at least one row even when parameters
            // is empty.
            prmList.Add(new CargoParamItem(this) { name = c("Page.Search.Headers.UNID"), value = dataItem.UNID.ToString() });
            dataItem.parameters.ForEach(pr =>
            {
                var prm = new CargoParamItem(this) { name = pr.Key, value = pr.Value };
                prmList.Add(prm);
                // Only the parameter whose name matches this key is parsed for images, and only
                // when its value differs from the placeholder text.
                if (prm.name == c("DataModel.Cargo.Parameter.1722") && prm.value != c("Page.Cargo.Text.942"))
                {
                    try
                    {
                        // Splitting drops empty entries, so separators that are doubled or
                        // trailing add no images.
                        if (!string.IsNullOrEmpty(prm.value))
                        {
                            List<string> images = prm.value.Split(new string[] { c("ViewModel.DocAdd.Text.6") }, StringSplitOptions.RemoveEmptyEntries).ToList();
                            for(int i = 0; i < images.Count; i++)
                                prm.images.Add(new CargoParamItemImage(this) { imageSrc = c("ViewModel.Cargo.Text.7021") + images[i].Trim() + c("Page.Search.Text.7067"), isLast = i + 1 == images.Count});
                        }
                    } catch
                    {
                        // A failure partway leaves the parameter with no images rather than a
                        // partial list; the text value is still shown.
                        prm.images.Clear();
                    }
                }
            });

            // Binding to the page itself lets the XAML reach dataItem and prmList directly.
            BindingContext = this;
        }

        public class CargoParamItemImage : BaseViewModel
        {
            public CargoParamItemImage(teacher.module.Views.BaseContentPage content) : base(content) { }

            public bool isLast { get; set; }
            public string imageSrc;
            public ImageSource image { get {
                    if (!string.IsNullOrEmpty(imageSrc))
                    {
                        try
                        {
                            // If no entry matches imageSrc, file stays null and the extract call
                            // throws; the catch turns that into a null image.
                            DependencyService.Get<MockDataStore>().files.TryGetValue(imageSrc, out ZipEntry file);
                            MemoryStream mstr = new MemoryStream();
                            // Each access to image extracts the entry again into a new stream, so
                            // the full-size page gets its own copy; the factory lambda returns the
                            // same stream, which is rewound only once here.
                            file.ExtractWithPassword(mstr, ProjectSettings.uniKey + ProjectSettings.uniKey);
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

        public  class CargoParamItem : BaseViewModel
        {
            public CargoParamItem(teacher.module.Views.BaseContentPage pg) : base(pg)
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
            // This tap handler opens menu page 9; it does not copy the ID.
            MenuPage.rootPage.NavigateFromMenu(9);
        }

        private async void OnClickedParamValueCopy(object sender, EventArgs e)
        {
            // The tapped row's binding context is the CargoParamItem from prmList; the copied text
            // is name, separator, value.
            var l = ((CargoParamItem)((BindableObject)sender).BindingContext);

            await Clipboard.SetTextAsync(l.name + c("Page.Cargo.Text.7031") + l.value);

            UserDialogs.Instance.Toast(c("Page.Cargo.Text.7046"));
        }

        private void OnClickedImageItem(object c, EventArgs e)
        {
            var i = ((CargoParamItemImage)((BindableObject)c).BindingContext);

            Navigation.PushAsync(new ImagePage(i.image));
        }

        private async void OnClicked(object sender, EventArgs e)
        {
            await Clipboard.SetTextAsync(string.Format(c("Page.Cargo.Text.565"), dataItem.UNID, dataItem.name));

            UserDialogs.Instance.Toast(c("Page.Search.Text.6658"));
        }
    }
}
