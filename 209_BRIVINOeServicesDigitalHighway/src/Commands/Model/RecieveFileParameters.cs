/*
 * Parameters for one call of the file receiving command: a chunk of bytes, the transfer state, the
 * file's Guid and, for the final call, XML handling instructions. Defaults are an empty array and
 * an empty string, so an unset chunk writes nothing; FileId is null until set.
 */
using System;

namespace BRIVINO.eServices.DigitalHighway.Commands.Model
{
    public class RecieveFileParameters
    {
        private byte[] fileData = new byte[0];

        public byte[] FileData
        {
            get { return fileData; }
            set { fileData = value; }
        }

        private string handlingInstructions = string.Empty;

        public string HandlingInstructions
        {
            get { return handlingInstructions; }
            set { handlingInstructions = value; }
        }

        private FileState transfer;

        public FileState Transfer
        {
            get { return transfer; }
            set { transfer = value; }
        }

        private Guid? fileId = null;

        public Guid? FileId
        {
            get { return fileId; }
            set { fileId = value; }
        }
    }
}
