// RegFuncs (the suite's settings, for the folder of the map files) is Rallato.Shared.Nondb's.
global using Rallato.Shared.Nondb;
