using System.Xml.Serialization;
using BRIVINO.eServices.DigitalHighway.Utilities;
using System.Collections.Generic;
using BRIVINO.eServices.DigitalHighway.Logging;
using System;

namespace BRIVINO.eServices.DigitalHighway.Settings.Model
{
    public class StartUpCommandList
    {
        [XmlElement]
        private List<StartUpCommand> commands = new List<StartUpCommand>();

        public List<StartUpCommand> Commands
        {
            get { return commands; }
            set { commands = value; }
        }

        public int Count
        {
            get { return commands.Count; }
        }

        /// <summary>Adds the specified command to the list</summary>
        /// <param name="newCommand">The command to add to the list</param>
        public void AddCommand(StartUpCommand newCommand)
        {
            bool found = false;

            foreach (StartUpCommand command in commands)
            {
                if ((object)command == (object)newCommand || command.Command == newCommand.Command)
                {
                    found = true;
                    break;
                }
            }

            if (!found)
                commands.Add(newCommand);
        }

        /// <summary>Gets a command reference from the specified index</summary>
        /// <param name="index">Index of command to retrieve</param>
        /// <returns>The requested command</returns>
        public StartUpCommand GetCommand(int index)
        {
            if (index >= 0 && index < commands.Count)
                return commands[index];
            else
                return null;
        }

        /// <summary>Returns whether the specified command exists in the list or not</summary>
        /// <param name="targetCommand">The command to search for</param>
        /// <returns>True if the item exists in the list</returns>
        public bool CommandExists(StartUpCommand targetCommand)
        {
            foreach (StartUpCommand item in commands)
                if ((object)item == (object)targetCommand)
                    return true;

            return false;
        }

        /// <summary>Removes the command at the specified index</summary>
        /// <param name="index">Index to remove</param>
        public void DeleteCommand(int index)
        {
            try
            {
                commands.RemoveAt(index);
            }
            catch (Exception ex)
            {
                string messageText = "Error: Attempted to delete command that was out of bounds.  List size = " + commands.Count + " -- Target index = " + index;
                Logger.Error(messageText, ex);
                throw new Exception(messageText);
            }
        }

        public void DeleteCommand(StartUpCommand command)
        {
            commands.Remove(command);
        }

        /// <summary>Updates the specified command at the specified index</summary>
        /// <param name="command">The command to update</param>
        /// <param name="index">The index that should be updated</param>
        public void UpdateCommand(StartUpCommand command, int index)
        {
            if (!CommandExists(command))
                commands[index] = command;
            else
                throw new Exception("Error: Command - \"" + command + "\" already exists.  Update was not successful");
        }

        /// <summary>Serializes this current StartUpCommandList into XML</summary>
        public string SerializeToXML()
        {
            return Serialization.XmlSerialize<List<StartUpCommand>>(commands);
        }

        /// <summary>Deserializes the passed in XML</summary>
        /// <param name="serializedXML">Serialized XML List<StartUpCommand> to rehyrdate</param>
        public void DeserializeFromXML(string serializedXML)
        {
            try
            {
                commands = Serialization.XmlDeserialize<List<StartUpCommand>>(serializedXML);
            }
            catch(InvalidOperationException ex)
            {
                string messageText = "Error: The serialized XML passed in to hydrate the List<string> is invalid: " + serializedXML;

                Logger.Error(messageText, ex);
               
                throw new Exception(messageText, ex);
            }
        }
    }
}
