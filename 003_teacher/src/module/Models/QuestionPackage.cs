/*
 * Holds a list of questions, empty on construction.
 */
using System.Collections.Generic;

namespace Teacher.module.models
{
	public class QuestionPackage
	{
		public List<QuestionItem> items;
		
		public QuestionPackage()
		{
			this.items = new List<QuestionItem>();
		}
	}
}
