// ApplicationObjectsProvider stands in 007 (MiviNor.Common) and, fuller, in 017 (MiviNor.Common.Core): files that
// import both namespaces, or only 007's from outside it, get the fuller one.
global using ApplicationObjectsProvider = MiviNor.Common.Core.ApplicationObjectsProvider;
