/*
 * Pairs a source command name with a string of data.
 */
namespace BRIVINO.eServices.DigitalHighway.Commands.Model
{
    public class ExecuteEventData
	{
		public string FromCommand
		{ 
            get;
            set;
		}

        public string Data
		{ 
            get;
            set;
		}
	}
}
