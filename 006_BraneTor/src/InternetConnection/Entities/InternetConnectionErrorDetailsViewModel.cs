/*
 * Holds address strings for display, starting as an empty list; the Uri-list constructor replaces
 * it with each Uri's AbsoluteUri.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneTor.InternetConnection.Entities
{
	public class InternetConnectionErrorDetailsViewModel
	{
		public List<string> AddressesWithError { get; set; }

		public InternetConnectionErrorDetailsViewModel()
		{
			AddressesWithError = new List<string>();
		}

		public InternetConnectionErrorDetailsViewModel(List<Uri> addressesWithError)
			: this()
		{
			// Null or empty input keeps the empty list from this(), so AddressesWithError is not
			// null after construction.
			if (addressesWithError != null && addressesWithError.Any())
				AddressesWithError = addressesWithError.Select(x => x.AbsoluteUri).ToList();
		}
	}
}
