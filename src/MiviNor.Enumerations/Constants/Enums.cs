/*
 * Builds fixed lists of publisher and brand enum members once, at type initialization, leaving out
 * placeholder and aggregate values such as Undefined, All and User.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Enumerations.Config;

namespace MiviNor.Enumerations.Constants { 

	public static class Enums {

		public static readonly IList<PublisherId> EachPublisher = System.Enum.GetValues(typeof (PublisherId)).Cast<PublisherId>().Where(e => e != PublisherId.Undefined && e != PublisherId.All && e != PublisherId.MultipleStageless && e != PublisherId.MultipleStaged && e != PublisherId.User && e != PublisherId.CrossBrand).ToList();
		public static readonly IList<Enum.Brand>     EachPublisherBrand = System.Enum.GetValues(typeof (Enum.Brand)).Cast<Enum.Brand>().Where(e => e != Enum.Brand.Undefined && e != Enum.Brand.MultipleStageless && e != Enum.Brand.All && e != Enum.Brand.Licensed && e != Enum.Brand.User && e != Enum.Brand.Other && e != Enum.Brand.CrossBrand).ToList();
		/// <summary>
		/// Derived from EachPublisherBrand, so it keeps the exclusions and order of that list and
		/// further drops Brand.MiviNor.
		/// </summary>
		public static readonly IList<Enum.Brand>     EachPublisherBrandNoMc = EachPublisherBrand.Where(e => e != Enum.Brand.MiviNor).ToList();

	}

}
