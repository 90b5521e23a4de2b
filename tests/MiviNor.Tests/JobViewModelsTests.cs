/*
 * Drives client view models and an XML reader with small inputs built in memory, where the
 * context, services and data contracts are interface fakes answered from a table of values keyed
 * by member name. The same Fake proxy is reused by MaterialStandardsTabTests through an alias.
 * Each view model that loads in the background is waited on through its ExecuteAsyncTask before
 * its lists are read.
 */
using System.Collections;
using System.Reflection;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.Client.Infrastructure.ViewModels.Job;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;
using MiviNor.Interface.eCommerce;
using Xunit;

namespace MiviNor.Tests
{
    public class JobViewModelsTests
    {
        /// <summary>
        /// Answers interface calls by member name from a table (an enumerable entry also answers
        /// GetEnumerator); delegates passed in, such as dispatcher work, are run at once.
        /// </summary>
        public class Fake : DispatchProxy
        {
            /// <summary>
            /// The table is shared by a fake and by every interface fake it hands out. Keys are
            /// method names, or property names without the get_ prefix.
            /// </summary>
            public Dictionary<string, object> Values;

            public static T Create<T>(Dictionary<string, object> values) => (T)Create(typeof(T), values);

            private static object Create(Type type, Dictionary<string, object> values)
            {
                var fake = (Fake)DispatchProxy.Create(type, typeof(Fake));
                fake.Values = values;
                return fake;
            }

            protected override object Invoke(MethodInfo method, object[] args)
            {
                // Each delegate argument is run before the lookup, with every parameter passed as
                // null, so callbacks such as dispatcher work happen at once and in line.
                foreach (var action in args.OfType<Delegate>()) action.DynamicInvoke(new object[action.Method.GetParameters().Length]);
                // An "Items" entry makes the fake enumerable, because GetEnumerator is answered
                // from that list; the order collection fake below relies on this.
                if (method.Name == "GetEnumerator" && Values.TryGetValue("Items", out var items)) return ((IEnumerable)items).GetEnumerator();
                var name = method.Name.StartsWith("get_") ? method.Name.Substring(4) : method.Name;
                if (Values.TryGetValue(name, out var value)) return value;
                // An interface result with no entry of its own becomes another fake over the same
                // table, so nested members resolve from one dictionary.
                if (method.ReturnType.IsInterface) return Create(method.ReturnType, Values);
                // Any other value type gets its default (0, false, or an enum's zero value), and
                // void or reference results give null.
                return method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
            }
        }

        [Fact]
        public void ChosenMaterialGoesToTheJobAndNoPreferenceClearsIt()
        {
            var steel = Fake.Create<IMaterialDescription>(new() { ["MaterialGroup"] = "P1", ["Description"] = "Steel" });
            // One table feeds all four fakes, so any of them asked for Materials returns the
            // single steel entry.
            var values = new Dictionary<string, object> { ["Materials"] = new List<IMaterialDescription> { steel } };
            var vm = new JobInformationViewModel(Fake.Create<IContext>(values), Fake.Create<IJob>(values), new JobInfoEdit(null),
                Fake.Create<IWorkpieceMaterialService>(values), Fake.Create<INcMachineService>(values));

            vm.SelectedMaterialInfo = vm.Materials.Single(m => m.ObjectData.GroupName == "P1");
            Assert.Equal("Steel", vm.JobInfo.Material.Info.Description);

            // Index 0 is expected to be the no-preference entry, not steel; choosing it leaves the
            // job's material with an empty group name.
            vm.SelectedMaterialInfo = vm.Materials[0];
            Assert.Equal("", vm.JobInfo.Material.Info.GroupName);
        }

        [Fact]
        public void CartPickerListsTheOtherOpenCartsAndOrdersTabThePlacedOnes()
        {
            IOrder Order(string title, OrderStatus status) =>
                Fake.Create<IOrder>(new() { ["Info"] = Fake.Create<IOrderInfoExtended>(new() { ["Title"] = title, ["Status"] = status }) });
            var current = Order("Current", OrderStatus.Open);
            var orders = new List<IOrder> { current, Order("Other", OrderStatus.Open), Order("Placed", OrderStatus.OrderPlaced) };
            var eCommerce = Fake.Create<IUserECommerce>(new()
            {
                ["CurrentOrder"] = current,
                ["Orders"] = Fake.Create<IOrderCollection>(new() { ["Items"] = orders })
            });
            // The context answers GetUserECommerce, and the order collection is enumerated through
            // its Items list.
            var context = Fake.Create<IContext>(new() { ["GetUserECommerce"] = eCommerce });

            string[] Titles(OrderManagementPane pane)
            {
                var vm = new OrderCollectionViewModel(context, pane);
                // Enter starts the load, and waiting on ExecuteAsyncTask makes sure Orders is
                // filled before it is read.
                vm.Enter(null);
                vm.ExecuteAsyncTask.Wait();
                return vm.Orders.Select(o => o.OrderTitle).ToArray();
            }

            // The other-carts pane drops both the current order and the placed one, while the
            // Orders pane keeps only the placed one.
            Assert.Equal(new[] { "Other" }, Titles(OrderManagementPane.AddItemToOtherCarts));
            Assert.Equal(new[] { "Placed" }, Titles(OrderManagementPane.Orders));
        }

        [Fact]
        public void ImportedFeaturesFileGivesEveryFeatureWithAllItsParameters()
        {
            var xml = "<features><machiningFeature name=\"A\"><parameter name=\"d\"/><parameter name=\"l\"/></machiningFeature>" +
                      "<machiningFeature name=\"B\"/></features>";
            var features = new MiviNor.Client.Infrastructure.Services.Xml.MachiningFeatureXmlReader(System.Xml.XmlReader.Create(new StringReader(xml))).ToList();

            Assert.Equal(new[] { "A", "B" }, features.Select(f => f.Name));
            // A feature enumerates its parameters: A has d and l, and B has none.
            Assert.Equal(2, features[0].Count());
        }
    }
}
