/*
 * Holds patient details passed to connectors and computes whole years of age in UTC.
 */
using System;

namespace Automator.Connector
{
	public class Patient
	{
		public enum Genders { Male = 1, Female = 2, Unknown = 3 }

		public string Guid;
		public string FirstName;
		public string LastName;
		public string MiddleInitial;
		public string PreferredName;
		public DateTime DateOfBirth;
		public Genders Gender;
        public DentitionState[] Dentition;

		public int GetAge()
		{
			DateTime utcNow = DateTime.UtcNow;
			int age = utcNow.Year - DateOfBirth.Year;
			// Subtracts a year until this year's birthday arrives; a February 29 birthday counts
			// from March 1 in non-leap years.
			if (utcNow.Month < DateOfBirth.Month || (utcNow.Month == DateOfBirth.Month && utcNow.Day < DateOfBirth.Day))
				--age;
			return age;
		}
	}
}
