// The record classes name Rallato.Persist's core namespace as Core (Core.Connection) from their own namespaces.
global using Core = Rallato.Persist.Core;
