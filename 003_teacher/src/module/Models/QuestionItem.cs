using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using teacher.module.Services;
using teacher.Services;
using teacher.Views;
using Xamarin.Forms;

namespace teacher.module.Models
{
	public class QuestionItem
	{
        public string id { get; set; }
        public QuestionTypeMask itemType {get;set;}	    
		public string category { get; set;} 
		public string shortCategory { get; set;} 
		public string question { get; set;} 
		public long order { get; set;} 
		public List<string> answers { get; set;} 
		public List<int> rightAnswers { get; set;} 
		public string comment { get; set;} 
		public bool special { get; set; }
		public string image { get; set;}
        public bool disableRandom { get; set; }

		/// <summary>
		/// Two questions count as similar when image presence and name, answer counts, right-answer
		/// counts, question text and the first right answer's text all match; answer order may
		/// differ.
		/// </summary>
		public bool similarTo(QuestionItem x) {

			bool equals(QuestionItem x, QuestionItem y) {

				//image
				if (!string.IsNullOrEmpty(x.image))  {
					if (string.IsNullOrEmpty(y.image)) {
						return false;
					}
				} else if (!string.IsNullOrEmpty(y.image)) {
					return false;
				}

				// Reached only when both images are set or both are empty, so this compares names
				// only when both exist.
				if (!string.IsNullOrEmpty(y.image) && !string.IsNullOrEmpty(x.image))  {
					if (x.image != y.image) {
						return false;
					}
				} 

				//answers
				if (x.answers.Count != y.answers.Count) {
					return false;
				}
				
				//rightAnswers
				if (x.rightAnswers.Count != y.rightAnswers.Count) {
					return false;
				}

				//question
				if (x.question != y.question) {
					return false;
				}

				//correct answer
				if (x.answers[x.rightAnswers[0]] != y.answers[y.rightAnswers[0]]) {
					return false;
				}

				//all answers
				for (int i = 0; i < x.answers.Count; i++) {
					if (!y.answers.ConvertAll(x =>x).Contains(x.answers[i])) {
						return false;
					}
				}

				return true;
			}

			return equals(this, x);
		}

		[JsonIgnore]
		public string categoryWithType 
		{
			get
			{
				var cfg = DependencyService.Get<MockDataStore>();
				// The type prefix is shown only when more than one question type is configured.
				if (cfg.config.cfg.itemTypes.Count > 1) {
					// Picks the first type whose mask contains every bit of itemType; an itemType
					// of zero matches the first type.
					var type = cfg.config.cfg.itemTypes.Find(c =>((QuestionTypeMask) c.mask).HasFlag(itemType));

					if (teacher.module.Services.Prefs.useFullCategories) {
						return (type == null || type.name == category)
							? category
							: type.name + ": " + category;
					} else {
						return (type == null || type.name == shortCategory)
							? shortCategory
							: type.name + ": " + shortCategory;		
					}
				} else {
					if (teacher.module.Services.Prefs.useFullCategories) {
						return category;
					} else {
						return shortCategory;
					}
				}
			}
		}

		[JsonIgnore]
		public ImageSource getImage 
		{
		   get
		   {
				var ds = DependencyService.Get<MockDataStore>();
				ImageSource r = null;

				if (!string.IsNullOrEmpty(image)) {					
					if (ds.files.TryGetValue(image, out var img)) {
						var ms = new System.IO.MemoryStream();
						// Each read extracts the archive entry into a fresh stream, so every
						// access decompresses the image again.
						img.ExtractWithPassword(ms, ProjectSettings.uniKey + ProjectSettings.uniKey);
						ms.Position = 0;
						// The same stream is returned on every call of the factory, so it can be
						// read from the start only once.
						r = ImageSource.FromStream(() => ms);
					}
				}

				return r;
		   }
		}		
   }
}
