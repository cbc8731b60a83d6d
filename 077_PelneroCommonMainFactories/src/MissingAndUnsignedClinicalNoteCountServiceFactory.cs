/*
 * Registers no bindings, so each dependency of MissingAndUnsignedClinicalNoteCountService must be
 * a concrete class that Ninject can build on its own.
 */
using Rallato.ApptBook.API.Dao;
using Brivino.Core;

namespace Pelnero.Common.Main.Factories
{
    public class MissingAndUnsignedClinicalNoteCountServiceFactory : NinjectFactory<MissingAndUnsignedClinicalNoteCountService>, IFactory<MissingAndUnsignedClinicalNoteCountService>
    {
        protected override void Configure()
        {
        }
    }
}
