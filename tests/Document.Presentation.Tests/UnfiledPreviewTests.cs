using System.IO;
using Document.Presentation.Core;
using Document.Presentation.Services;
using Document.Presentation.ViewModels;
using Rallato.Common.Documents;
using Xunit;

namespace Document.Presentation.Tests
{
    public class UnfiledPreviewTests
    {
        /// <summary>The window: records the view model it is shown with and runs its preview and save.</summary>
        class Window : IUnfiledPreviewView, IPreviewDocument
        {
            public UnfiledPreviewViewModel Shown;
            public string Previewed;

            public void View(UnfiledPreviewViewModel vm)
            {
                Shown = vm;
                vm.PreviewCommand.Execute(this);
                if (vm.SaveCommand.CanExecute(null))
                    vm.SaveCommand.Execute(null);
            }

            public void Preview(Stream stream, EDocumentFormat format)
            {
                Previewed = new StreamReader(stream).ReadToEnd();
            }
        }

        /// <summary>The files of IOService, with the user's pick in the save dialog given.</summary>
        class Disk : IIOService
        {
            readonly IOService io = new IOService();
            public string Picked;
            public void FileDelete(string path) { io.FileDelete(path); }
            public bool FileExists(string path) { return io.FileExists(path); }
            public Stream FileRead(string fileName) { return io.FileRead(fileName); }
            public void FileCreate(Stream data, string path) { io.FileCreate(data, path); }
            public string FileSelectPath(string defaultName, EDocumentFormat format) { return Picked; }
        }

        [Fact]
        public void PreviewShowsTheFileAndSaveOverwritesThePickedFile()
        {
            string file = Path.GetTempFileName(), target = Path.GetTempFileName();
            File.WriteAllText(file, "statement page");
            File.WriteAllText(target, "an older and longer file");
            var disk = new Disk { Picked = target };
            var dao = new UnfiledPreviewDao(disk);
            var window = new Window();
            var controller = new UnfiledPreviewController(new UnfiledPreviewUseCase(dao, new UnfiledPreviewPresenter(window, new UnfiledPreviewViewModel(dao))));

            controller.Execute(file, EDocumentFormat.HTML, "statement");
            Assert.Equal("statement page", window.Previewed);
            Assert.Equal("statement", window.Shown.DocumentName);
            Assert.Equal("statement page", File.ReadAllText(target));

            // No format means no content: nothing to save; a file that cannot be read shows no window.
            window.Shown.Format = EDocumentFormat.Undefined;
            Assert.False(window.Shown.SaveCommand.CanExecute(null));
            var unread = new Window();
            new UnfiledPreviewController(new UnfiledPreviewUseCase(dao, new UnfiledPreviewPresenter(unread, new UnfiledPreviewViewModel(dao)))).Execute(file + ".missing", EDocumentFormat.PDF, "x");
            Assert.Null(unread.Shown);
            File.Delete(file);
            File.Delete(target);
        }
    }
}
