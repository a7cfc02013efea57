using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Teacher.module.services;
using Teacher.module.services;
using Teacher.Views;
using Microsoft.Maui.Controls;

namespace Teacher.module.models
{
	public class QuestionItem
	{
        public string id { get; set; }
        /// <summary>
        /// The question's type mask: in the data files a number or an array of numbers; itemType
        /// is its first word.
        /// </summary>
        [JsonConverter(typeof(BitSet.MaskConverter))]
        public BitSet bitMask { get; set; } = new BitSet();
        [JsonIgnore]
        public QuestionTypeMask itemType { get => (QuestionTypeMask)(int)bitMask; set => bitMask = (int)value; }
        /// <summary>
        /// The right answers must be marked in their listed order.
        /// </summary>
        public bool considerAnswerOrder { get; set; }	    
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
					// Picks the first type whose mask contains every bit of bitMask; an empty
					// bitMask matches the first type.
					var type = cfg.config.cfg.itemTypes.Find(c => c.bitMask.IsFlagsEquils(bitMask));

					if (Teacher.module.services.Prefs.useFullCategories) {
						return (type == null || type.name == category)
							? category
							: type.name + ": " + category;
					} else {
						return (type == null || type.name == shortCategory)
							? shortCategory
							: type.name + ": " + shortCategory;		
					}
				} else {
					if (Teacher.module.services.Prefs.useFullCategories) {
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
						// The entry is read from the database zip once; each call of the factory
						// gets a fresh stream over its bytes.
						r = ImageSource.FromStream(() => img.ConstructStream());
					}
				}

				return r;
		   }
		}		
   }
}
