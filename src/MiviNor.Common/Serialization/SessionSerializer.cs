/*
 * Builds an XML snapshot of the session by walking from the session to its user, then the current
 * job, then its tool assembly, then the tool tree. Each level has its own static Serialize
 * overload that returns null for null input, and the job and assembly overloads also return null
 * for ITempJob or ITempToolAssembly. XElement ignores null content, so a missing level leaves no
 * child element. Pointers are written as their runtime type, and history pages and filters as
 * their ToString text.
 */
using System.Linq;
using System.Xml.Linq;

using MiviNor.DataContractsInterface;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;

namespace MiviNor.Common.Serialization
{
    public class SessionSerializer
    {
        public static XElement Serialize(ISession session)
        {
            if (session == null)
            {
                return null;
            }

            // Only the current user is written inside the Session element.
            return new XElement("Session", Serialize(session.Info.User));
        }

        public static XElement Serialize(IUser user)
        {
            if (user == null)
            {
                return null;
            }

            return new XElement("User",
                new XElement("DisplayName", user.Info.DisplayName),
                new XElement("Name", user.Info.UserName),
                Serialize(user.CurrentJob)
           );
        }

        public static XElement Serialize(IJob job)
        {
            // A temporary job is left out of the snapshot in the same way as a missing one.
            if (job == null || job is ITempJob)
            {
                return null;
            }

            // A null Pointer produces an empty Pointer element, and an empty Book produces an
            // empty History element.
            return new XElement("Job",
                new XElement("Title", job.Info.Title),
                new XElement("Id", job.Info.Id),

               new XElement("History", job.CurrentNavigationHistory.Book.Select(Serialize)),

                new XElement("Pointer", job.Pointer == null ? null : job.Pointer.GetType()),
                Serialize(job.CurrentToolAssembly)
           );
        }

        public static XElement Serialize(IHistoryPage historyPage)
        {
            if (historyPage == null)
            {
                return null;
            }

            return new XElement("HistoryPage",
                                historyPage.ToString()
           );
        }
        public static XElement Serialize(IToolAssembly assembly)
        {
            // A temporary tool assembly is omitted in the same way as a temporary job.
            if (assembly == null || assembly is ITempToolAssembly)
            {
                return null;
            }

            // When CurrentFilters is null the Filters element is empty. Otherwise it holds one
            // Filter child for each selected filter.
            return new XElement("Assembly",
                new XElement("Title", assembly.Info.Title),
                new XElement("Id", assembly.Info.Id),

                new XElement("Pointer", assembly.Pointer == null ? null : assembly.Pointer.GetType()),
                new XElement("Filters", assembly.CurrentFilters == null ? null : assembly.CurrentFilters.SelectedFilters.Select(filter => new XElement("Filter", filter.ToString()))),

                new XElement("History", assembly.CurrentNavigationHistory.Book.Select(Serialize)),

                Serialize(assembly.GetToolTreeRoot())
           );
        }

        /// <summary>
        /// Recursive over the tool tree: each tool writes the id of its machine-side neighbour and all
        /// workpiece-side neighbours.
        /// </summary>
        public static XElement Serialize(IToolItem tool)
        {
            if (tool == null)
            {
                return null;
            }
            // The machine side is written only as an id, and only the workpiece-side neighbours
            // are recursed into. Each tool therefore appears once as long as the workpiece-side
            // links form a tree. ToList runs the recursion at this point.
            return new XElement("Tool",
                new XElement("ObjectId", tool.Info.ObjectId),

                new XElement("MachineSide", tool.MachineSideToolItemNeighbor?.Info.ObjectId),

                new XElement("WorkpieceSide", tool.WorkpieceSideToolItemNeighbors?.Select(Serialize).ToList())
           );
        }
    }
}
