/*
 * Turns detected ports into display rows for a port picker, always placing a blank row first.
 */
using System.Collections.Generic;
using System.Linq;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.ComPorts
{
    public static class ComPortPresenter
    {
        public static List<ComPortViewModel> GetAvailablePortsPresentation(IEnumerable<ComPort> availablePorts)
        {
            var presentation = ConvertComPorts(availablePorts);
            // The blank row at index 0 gives the picker a "no port" choice ahead of every detected
            // port.
            presentation.Insert(0, GetEmptyComPortEntry());
            return presentation;
        }

        private static List<ComPortViewModel> ConvertComPorts(IEnumerable<ComPort> availablePorts)
        {
            // Each row keeps the raw port name for selection and prefixes it to the description,
            // so port "COM3" with description "Pin pad" shows as "COM3 - Pin pad"; an empty
            // description gives "COM3 - ".
            return availablePorts
                .Select(port => new ComPortViewModel
                {
                    Port = port.Port,
                    Description = port.Port + " - " + port.Description
                }).ToList();
        }

        private static ComPortViewModel GetEmptyComPortEntry()
        {
            return new ComPortViewModel { Port = string.Empty, Description = string.Empty };
        }
    }

    public class ComPortViewModel
    {
        public string Port { get; set; }

        public string Description { get; set; }
    }
}
