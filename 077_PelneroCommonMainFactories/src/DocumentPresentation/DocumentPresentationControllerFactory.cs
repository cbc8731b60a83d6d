/*
 * Factory that builds the unfiled document preview controller. It binds its view and DAO plus an
 * IO service on the factory's Ninject kernel.
 */
using Document.Presentation.Core;
using Document.Presentation.Services;
using Document.Presentation.Views;

namespace Pelnero.Common.Main.Factories.DocumentPresentation
{
    public class DocumentPresentationControllerFactory : NinjectFactory<UnfiledPreviewController>, Brivino.Core.IFactory<UnfiledPreviewController>
    {
        protected override void Configure()
        {
            // ToConstant makes the kernel hand out this one IOService instance, created while
            // Configure runs, to every consumer instead of creating new ones.
            Kernel.Bind<IIOService>().ToConstant(new IOService());
            Kernel.Bind<IUnfiledPreviewView>().To<UnfiledPreviewView>();
            Kernel.Bind<IUnfiledPreviewDao>().To<UnfiledPreviewDao>();
        }
    }
}
