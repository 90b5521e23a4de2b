/*
 * Pins how the shared client-side helpers read server faults and plain values: finding a wrapped
 * fault, deciding whether a fault may be retried, turning a non-XML error body into a WebException
 * message, unit-system strings, range checks, quoted CSV id lists, property spec text and the
 * property value accessor. The Fault helper builds a FaultException with a single
 * ExceptionInformation whose type name and reason the tests vary. BodyResponse supplies a fixed
 * response body for the web-exception case.
 */
using System.Net;
using System.ServiceModel;
using System.Text;
using MiviNor.Common;
using MiviNor.Common.Exceptions;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using Xunit;
using DrateDex = MiviNor.Common.DrateDex;

namespace MiviNor.Tests
{
    public class CommonTests
    {
        /// <summary>
        /// Builds a fault with a service URL, an end-user message and one exception entry. The
        /// entry's type is a string, so nameof keeps it in step with the exception class it names.
        /// </summary>
        private static FaultException<IMiviNorFault> Fault(string exceptionType, string reason = null) =>
            new FaultException<IMiviNorFault>(
                new MiviNorFault("http://localhost/svc", "Please sign in again.", null, new List<IExceptionInformation>
                {
                    new ExceptionInformation(new Exception("server"), null) { ExceptionType = exceptionType, Reason = reason },
                }),
                new FaultReason("fault"));

        /// <summary>
        /// A WebResponse that hands out a fresh stream over the same UTF-8 body on every call, so
        /// the body can be read more than once.
        /// </summary>
        private class BodyResponse : WebResponse
        {
            private readonly string _body;
            public BodyResponse(string body) { _body = body; }
            public override Stream GetResponseStream() => new MemoryStream(Encoding.UTF8.GetBytes(_body));
        }

        [Fact]
        public void ParserFindsTheServerFaultInsideAnotherException()
        {
            // The fault is the inner exception of a plain Exception, so the parser has to look
            // past the outer one to find it.
            var parser = new ClientWebServiceExceptionParser(new Exception("outer", Fault(nameof(MiviNorAuthorizationException))));

            Assert.Equal("Please sign in again.", parser.EndUserMessage);
            // The host is taken from the fault's service URL, without scheme or path.
            Assert.Equal("localhost", parser.Host);
            Assert.True(parser.HasExceptionInformationOfType(typeof(MiviNorAuthorizationException)));
        }

        [Fact]
        public void AuthorizationAndDisabledECommerceFaultsAreNotRetried()
        {
            // An authorization fault with no reason is not retried. For e-commerce faults the
            // reason decides: DisabledOnTheServer is not retried, while Timeout is.
            Assert.False(Fault(nameof(MiviNorAuthorizationException)).CanRetry());
            Assert.False(Fault(nameof(MiviNorECommerceException), "DisabledOnTheServer").CanRetry());
            Assert.True(Fault(nameof(MiviNorECommerceException), "Timeout").CanRetry());
        }

        [Fact]
        public void NonXmlErrorBodyBecomesTheWebExceptionMessage()
        {
            // The attached body is plain text rather than an XML fault, so it is expected to
            // become the message of the converted exception.
            var original = new WebException("500", null, WebExceptionStatus.ProtocolError, new BodyResponse("Service unavailable"));

            var converted = FaultUtil.ConvertWebExceptionIntoFaultOrEnhancedWebException(original);

            Assert.Equal("Service unavailable", converted.Message);
            // The original exception stays reachable as InnerException, which keeps its status and
            // response available.
            Assert.Same(original, converted.InnerException);
        }

        [Fact]
        public void UnitsSystemIsReadFromItsFirstLetter()
        {
            Assert.Equal(Units.Metric, Converters.ConvertUnitsSystemStringToUnitsEnum(" metric"));
            Assert.Equal(Units.Undefined, Converters.ConvertUnitsSystemStringToUnitsEnum(" "));
            Assert.Equal("I", Converters.ConvertUnitsEnumToUnitsSystemString(Converters.ConvertUnitsSystemStringToUnitsEnum("inch")));
            Assert.Equal("E", Converters.ConvertUnitsEnumToUnitsSystemString(Converters.ConvertUnitsSystemStringToUnitsEnum("F")));
            Assert.Throws<ArgumentOutOfRangeException>(() => Converters.ConvertUnitsSystemStringToUnitsEnum("X"));
        }

        [Fact]
        public void WithinRangeBothExcludesEqualBoundsAndNeitherAllowsThem()
        {
            // With Both, the pair 5 to 8 checked against 5 to 10 fails; with Neither, 5 to 10
            // against 5 to 10 passes. A null first value passes.
            Assert.False(Converters.WithinRange(5, 10, RangeInclusive.Both, 5, 8));
            Assert.True(Converters.WithinRange(5, 10, RangeInclusive.Neither, 5, 10));
            Assert.True(Converters.WithinRange(null, 10, RangeInclusive.Both, 5, 8));
        }

        [Fact]
        public void CsvIdListsDropSurroundingQuotes()
        {
            // Surrounding single quotes are removed before splitting, and an empty quoted string
            // gives an empty list rather than an error.
            Assert.Equal(new List<int> { 1, 2, 3 }, Converters.CsvToInt32List("'1,2,3'"));
            Assert.Empty(Converters.CsvToInt64List("''"));
        }

        [Fact]
        public void PropertySpecTextReadsBackToTheSameSpec()
        {
            // This text is expected to give ArraySequence 1. Printing the spec and parsing the
            // text again must give an equal spec.
            var spec = new DrateDex.Property.PropertySpec("[20001,H,English]");

            Assert.Equal(1, spec.ArraySequence);
            Assert.Equal(spec, new DrateDex.Property.PropertySpec(spec.ToString()));
        }

        [Fact]
        public void MultiValuedPropertyValuesAreNumberedInInputOrder()
        {
            var values = new List<IObjectPropertyValue>
            {
                new ObjectPropertyValue { ObjectId = 1, PropertyId = (PropId)7, NumericValue = 3m },
                new ObjectPropertyValue { ObjectId = 1, PropertyId = (PropId)7, NumericValue = 4m },
            };

            // Property 7 is listed in the set, so both values of object 1 are kept and indexed in
            // input order; index 1 is the second value, 4.
            var accessor = new DrateDex.ObjectPropertyValueAccessor(values, new HashSet<PropId> { (PropId)7 });

            Assert.True(accessor.TryGet(1, (PropId)7, 1, out var second));
            Assert.Equal(4m, second.NumericValue);
        }
    }
}
