// ApplicationObjectsProvider stands in MiviNor.Common and, fuller, in MiviNor.Common.Core: files that
// import both namespaces, or only MiviNor.Common from outside it, get the fuller one.
global using ApplicationObjectsProvider = MiviNor.Common.Core.ApplicationObjectsProvider;
