/*
 * Wraps a Patient so that a list of patients can be sorted by name. CompareTo orders by last name,
 * then by first name, then by middle name, and moves to the next name only when the previous one
 * ties, using string CompareTo each time.
 */
using Rallato.POAssist;
using System;

namespace Rallato.RptArchitect.Chart.ClinicalNotes
{
	public class CLPatient : IComparable
	{
		private Patient _patient;

		public CLPatient(Patient patient)
		{
			_patient = patient;
		}

		public string LastName
		{
			get { return _patient.LastName; }
		}

		public string FirstName
		{
			get { return _patient.FirstName; }
		}


		public string MiddleName
		{
			get { return _patient.MiddleName; }
		}

		public Patient Patient
		{
			get { return _patient; }
		}


		public int CompareTo(object obj)
		{
			int result = 0;
			CLPatient other = (CLPatient)obj;

			result = this.LastName.CompareTo(other.LastName);

			if(result == 0)
			{
				result = this.FirstName.CompareTo(other.FirstName);
			}

			if(result == 0)
			{
				result = this.MiddleName.CompareTo(other.MiddleName);
			}

			return result;
		}
	}
}
