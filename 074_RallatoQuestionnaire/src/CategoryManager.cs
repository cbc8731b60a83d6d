/*
 * CategoryManager keeps an in-memory list of categories loaded from storage and tracks one of them
 * as the current category. Add, rename and delete write to the database first and change the list
 * or the current category only when that write succeeds. Rename works on whatever is current, so a
 * caller selects a category first with the SetCurrentCategory methods or through AddCategory.
 * Lookups compare descriptions exactly and IDs numerically, and stop at the first match.
 */
using System;
using System.Collections.Generic;
using Rallato.PORep.Misc;
using Rallato.PORep.Questionaire;
using Rallato.Persist;
using System.Windows.Forms;

namespace Rallato.Questionnaire
{
	public class CategoryManager
	{
		#region Fields
		private Category _Category;
		private List<Category> _CategoryList;
		#endregion

		#region Properties
		public Category CurrentCategory
		{
			get { return _Category; }
			set { _Category = value; }
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Once loading finishes, the current category is the last record loaded, or a blank
		/// unsaved Category when storage holds none.
		/// </summary>
		public CategoryManager()
		{
			_Category = new Category();
			_CategoryList = new List<Category>();
			LoadAllCategories();
		}
		#endregion

		#region Methods

		public bool AddCategory()
		{
			bool returnValue = false;

			Category newCategory = new Category();

			// Finds the first free numbered name. For example, if "New Category" and "New
			// Category(1)" both exist, the loop stops at i = 2 and the name becomes "New
			// Category(2)".
			if (FindCategoryDescription(newCategory.Description))
			{
				int i = 1;
				while (FindCategoryDescription(newCategory.Description + "(" + i.ToString() + ")"))
				{
					i++;
				}
				newCategory.Description = newCategory.Description + "(" + i.ToString() + ")";
			}

			newCategory.Record.Description = newCategory.Description;

			try
			{
				// The ID is read back from the record only after the insert, and the list and the
				// current category are not touched when the insert fails.
				if (SaveToDB(newCategory.Record))
				{
					newCategory.ID = (byte)newCategory.Record.DefId;
					_CategoryList.Add(newCategory);
					_Category = newCategory;
					returnValue = true;
				}
			}
			catch (Exception)
			{
				// Any exception during the insert is shown to the user and the method returns
				// false.
				MessageBox.Show("Unable to add another category.");
			}

			return returnValue;
		}

		/// <summary>
		/// The stored record takes the new name before the update, but Description is synced only
		/// when the update succeeds.
		/// </summary>
		public bool RenameCategory(string newCategoryName)
		{
			bool returnValue = false;
			_Category.Record.Description = newCategoryName;
			if (UpdateInDB())
			{
				_Category.Description = _Category.Record.Description;
				returnValue = true;
			}
			return returnValue;
		}

		public bool DeleteCategory(Category category, EntityCollection<QFormRecord> ec)
		{
			bool returnValue = false;

			// A null collection skips the in-use check. Any form whose CategoryId equals this ID
			// blocks the delete.
			if (ec != null)
			{
				foreach (QFormRecord rec in ec)
				{
					if (rec.CategoryId == category.ID)
					{
						MessageBox.Show("There are Questionnaires for the selected category.\r\n Only a category that has no Questionnaires can be deleted.", "Questionnaire Setup", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return returnValue;
					}
				}
			}

			// Besides checking that the ID exists, this lookup also makes the matched category
			// current.
			if (FindCategoryInListByID(category.ID))
			{
				if (DeleteFromDB(category.Record))
				{
					// List.Remove matches by reference, so the caller must pass an instance taken
					// from this manager's list.
					_CategoryList.Remove(category);
					returnValue = true;
				}
			}
			return returnValue;
		}

		public bool FindCategoryDescription(string categoryDesc)
		{
			bool returnValue = false;
			foreach (Category c in _CategoryList)
			{
				if (c.Description == categoryDesc)
				{
					returnValue = true;
					break;
				}
			}
			return returnValue;
		}

		public bool SetCurrentCategoryByDescription(string categoryDesc)
		{
			bool returnValue = false;

			foreach (Category c in _CategoryList)
			{
				if (c.Description == categoryDesc)
				{
					_Category = c;
					returnValue = true;
					break;
				}
			}
			return returnValue;
		}

		/// <summary>
		/// The short argument is compared numerically with the byte ID, so a value outside 0–255
		/// never matches.
		/// </summary>
		public bool SetCurrentCategoryByID(short categoryID)
		{
			bool returnValue = false;

			foreach (Category c in _CategoryList)
			{
				if (c.ID == categoryID)
				{
					_Category = c;
					returnValue = true;
					break;
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Returns the manager's own list, not a copy, so changes the caller makes show up here.
		/// </summary>
		public List<Category> GetCategories()
		{
			return _CategoryList;
		}

		public int GetCategoryCount()
		{
			return _CategoryList.Count;
		}

		private void LoadAllCategories()
		{
			EntityCollection<DefQuestCatRecord> ec = EntityCollection<DefQuestCatRecord>.LoadAll();
			foreach (DefQuestCatRecord record in ec)
			{
				_Category = new Category(record);
				_CategoryList.Add(_Category);
			}
		}

		/// <summary>
		/// This lookup has a side effect: a match becomes the current category.
		/// </summary>
		private bool FindCategoryInListByID(int categoryID)
		{
			bool returnValue = false;
			foreach (Category c in _CategoryList)
			{
				if (c.ID == categoryID)
				{
					_Category = c;
					returnValue = true;
					break;
				}
			}
			return returnValue;
		}
		#endregion

		#region DB Methods

		private bool SaveToDB(DefQuestCatRecord record)
		{
			bool returnValue = false;
			if (record.Insert())
			{
				returnValue = true;
			}
			return returnValue;
		}

		private bool UpdateInDB()
		{

			return _Category.Record.Update();
		}

		private bool DeleteFromDB(DefQuestCatRecord record)
		{
			return record.Delete<DefQuestCatRecord>();
		}
		#endregion
	}
}
