/*
 * Holds postal and contact details for a report's client and creator. Address keeps eight text
 * fields, and ExportReportInfo pairs two Address instances. Both Address constructors leave every
 * field as a non-null string, so callers can concatenate or measure the fields without null
 * checks, unless a setter later assigns null.
 */
using System.CodeDom;
using System.Windows;
using Reversible;
using ManagedCore;

namespace ManagedCore {
	public class Address {
		public Address() {
			Name = AdressLineOne = AdressLineTwo = City = StateProvince = ZipPostalCode = PhoneNumber = Country = string.Empty;
		}

		public Address(
			string name,
			string addressLineOne,
			string addressLineTwo,
			string city,
			string stateProvince,
			string zipPostalCode,
			string phoneNumber,
			string country) {
			// Null and empty inputs both become string.Empty; for example, a null addressLineTwo
			// yields an empty second line rather than null.
			this.Name = string.IsNullOrEmpty(name) ? string.Empty : name;
			this.AdressLineOne = string.IsNullOrEmpty(addressLineOne) ? string.Empty : addressLineOne;
			this.AdressLineTwo = string.IsNullOrEmpty(addressLineTwo) ? string.Empty : addressLineTwo;
			this.City = string.IsNullOrEmpty(city) ? string.Empty : city;
			this.StateProvince = string.IsNullOrEmpty(stateProvince) ? string.Empty : stateProvince;
			this.ZipPostalCode = string.IsNullOrEmpty(zipPostalCode) ? string.Empty : zipPostalCode;
			this.PhoneNumber = string.IsNullOrEmpty(phoneNumber) ? string.Empty : phoneNumber;
			this.Country = string.IsNullOrEmpty(country) ? string.Empty : country;
		}

		public string Name { get; set; }
		public string AdressLineOne { get; set; }
		public string AdressLineTwo { get; set; }
		public string City { get; set; }
		public string StateProvince { get; set; }
		public string ZipPostalCode { get; set; }
		public string PhoneNumber { get; set; }
		public string Country { get; set; }
	}

	public class ExportReportInfo {
		/// <summary>
		/// Both references are stored as given, and null is accepted for either address.
		/// </summary>
		public ExportReportInfo(Address clientAddress, Address createrAddress) {
			ClientAddress = clientAddress;
			CreatorAddress = createrAddress;
		}

		public Address ClientAddress { get; set; }
		public Address CreatorAddress { get; set; }
	}
}
