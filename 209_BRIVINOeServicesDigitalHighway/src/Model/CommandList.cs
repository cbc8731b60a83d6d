using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Logging;

namespace BRIVINO.eServices.DigitalHighway.Model
{
    /// <summary>
    /// Command list model.
    /// </summary>
    public class CommandList
    {
        /// <summary>
        /// Entries are reference-counted: adding an existing command raises its count rather than
        /// adding a duplicate.
        /// </summary>
        [XmlElement]
        private List<CommandListEntry> commands = new List<CommandListEntry>();

        /// <summary>
        /// Returns the command list
        /// </summary>
        public List<CommandListEntry> Commands { get { return this.commands; } }


        #region Properties

        /// <summary>
        /// Returns the count of commands in the list
        /// </summary>
        public int Count
        {
            get { return this.commands.Count; }
        }

        #endregion Properties

        #region Method

        /// <summary>
        /// Adds a command to the internal list
        /// </summary>
        /// <param name="newCommand">Command to add</param>
        public void AddCommand(string newCommand)
        {
            // Matching goes through FindCommand, so "Get Status" and "getstatus" count as the same
            // command.
            CommandListEntry entry = this.FindCommand(newCommand);
            if (entry == null)
                this.commands.Add(new CommandListEntry { Command = newCommand, ReferenceCount = 1 });
            else
                entry.ReferenceCount++;
        }

        /// <summary>
        /// Returns the command at the specified index
        /// </summary>
        /// <param name="index">Index to the command</param>
        /// <returns>Command at the index</returns>
        public string GetCommand(int index)
        {
            // An index at or past the end returns an empty string; a negative index throws from
            // the list indexer.
            if (index < this.commands.Count)
                return this.commands[index].Command;
            else return string.Empty;
        }

        /// <summary>
        /// Returns true if the command exists, false if not
        /// </summary>
        /// <param name="targetCommand">The target command to look for</param>
        /// <returns>True of false</returns>
        public bool CommandExists(string targetCommand)
        {
            CommandListEntry found = this.FindCommand(targetCommand);
            return (found != null);

        }

        /// <summary>
        /// Deletes a command from the list at the specified index
        /// </summary>
        /// <param name="index">The target index</param>
        public void DeleteCommand(int index)
        {
            try
            {
                // Any failure, such as an out-of-range index, is logged with the list size and
                // rethrown without the inner exception.
                commands[index].ReferenceCount--;
                // The entry is removed only when its count reaches zero, e.g. a command added
                // twice needs two deletes.
                if (commands[index].ReferenceCount == 0)
                {
                    this.commands.RemoveAt(index);
                }
            }
            catch (Exception ex)
            {
                string message = "Error: Attempted to delete command that was out of bounds.  List size = " + commands.Count + " -- Target index = " + index;
                Logger.Error(message, ex);
                throw new Exception(message);
            }
        }

        /// <summary>
        /// Deletes a command from the list
        /// </summary>
        /// <param name="command">The command to delete</param>
        public void DeleteCommand(string command)
        {
            try
            {
                // An unknown command is ignored without error.
                CommandListEntry found = this.FindCommand(command);
                if (found != null)
                {
                    found.ReferenceCount--;
                    if (found.ReferenceCount == 0)
                    {
                        this.commands.Remove(found);
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Error: Attempted to delete command: " + command;
                Logger.Error(message, ex);
                throw new Exception(message);
            }
        }

        /// <summary>
        /// Finds and returns the command from the list, null if not found
        /// </summary>
        /// <param name="command">Command to search for</param>
        /// <returns>The command for success, null for failure</returns>
        private CommandListEntry FindCommand(string command)
        {
            foreach (CommandListEntry commandEntry in this.commands)
            {
                // Spaces are removed and case is folded with the current culture before comparing;
                // a null argument throws.
                if (commandEntry.Command.Replace(" ", "").ToLower() == command.Replace(" ", "").ToLower()) 
                    return commandEntry;
            }

            return null;

        }// end method FindCommand

        /// <summary>
        /// Updates a command at a specific index
        /// </summary>
        /// <param name="command">The command to update</param>
        /// <param name="index">The target index</param>
        public void UpdateCommand(string command, int index)
        {
            // The check runs on the new text, so renaming an entry to a spacing or case variant of
            // any existing command, itself included, is rejected; the reference count is kept.
            if (!this.CommandExists(command))
                this.commands[index].Command = command;
            else
                throw new Exception("Error: Command - \"" + command + "\" already exists.  Update was not successful");
        }// end method updateCommand
        #endregion // method region

        #region Serialization and Deserialization Methods

        /// <summary>
        /// Serializes the settings in this list to an XML string
        /// </summary>
        /// <returns>XML string of settings Key/Value pairs in this list</returns>
        public string SerializeToXML()
        {
             
            return Serialization.XmlSerialize<List<CommandListEntry>>(this.commands);
        }// end serializeToXML

        /// <summary>
        /// Deserialized the settings from XML back into a settings list
        /// </summary>
        /// <param name="serializedXML">Serialized XML string</param>
        public void DeserializeFromXML(string serializedXML)
        {
            try
            {
                // The current format, with reference counts, is tried first.
                this.commands = Serialization.XmlDeserialize<List<CommandListEntry>>(serializedXML);
            }
            catch (Exception)
            {
                try
                {
                    //Note: Support for legacy settings.  
                    //
                    List<string> legacyCommands = Utilities.Serialization.XmlDeserialize<List<string>>(serializedXML);
                    // Legacy lists are plain strings; each becomes an entry with count 1, appended
                    // to the existing list without merging duplicates.
                    legacyCommands.ForEach(legacyCommand => this.commands.Add(new CommandListEntry { Command = legacyCommand, ReferenceCount = 1 }));
                }
                catch (Exception ex)
                {
                    string message = "Error: The serialized XML passed in to hydrate the List<string> is invalid: " + serializedXML;
                    Logger.Error(message, ex);
                    throw new Exception(message, ex);
                }
            }
        }// end deserializeFromXML

        #endregion
    }
}
