using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Reflection;
using BRIVINO.eServices.DigitalHighway.Interfaces;

namespace BRIVINO.eServices.DigitalHighway.Brokering
{
    public class CommandListManager
    {
        #region Fields

        private List<string> list = null;
        private static TypeFilter CommandFilter = null;

        #endregion Fields

        public int Count
        {
            get { return list.Count; }
        }

        /// <summary>Default constructor</summary>
        public CommandListManager()
        {
            list = new List<string>();
        }

        /// <summary>Adds the specified command to the list</summary>
        /// <param name="command">The command to add to the list</param>
        public void AddCommand(string command)
        {
            ValidateCommand(command);

            if (!list.Contains(command))
                list.Add(command);
        }

        /// <summary>Validates that the type is real and that
        ///          the type is a command</summary>
        /// <param name="command">Command to validate</param>
        private void ValidateCommand(string command)
        {
            // Ensure that the type is real
            Type commandType = CheckForValidType(command);

            // Ensure that the type implements ICommand
            CheckForValidICommand(commandType);
        }

        private void CheckForValidICommand(Type commandType)
        {
            CommandFilter = delegate (Type currentInterface, object requiredInterface)
            {
                return currentInterface.ToString() == requiredInterface.ToString();
            };

            Type[] interfaces = commandType.FindInterfaces(CommandFilter, typeof(ICommand).ToString());

            if (interfaces.Length == 0)
                throw new Exception("The specified command does not implement the ICommand interface.");
        }

        private Type CheckForValidType(string command)
        {
            Type commandType = Type.GetType(command);

            if (commandType == null)
                throw new Exception("Specified command is not supported.");

            return commandType;
        }

        /// <summary>Returns whether the specified command
        ///          exists in the list or not</summary>
        /// <param name="command">The command to search for</param>
        /// <returns>True if the item exists in the list</returns>
        public bool CommandExists(string command)
        {
            return (list.Exists(currentCommand => currentCommand.Replace(" ", "").ToLower()
                                == command.Replace(" ", "").ToLower()));
        }
    }
}
