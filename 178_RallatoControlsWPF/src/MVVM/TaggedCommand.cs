/*
 * Extends RelayCommand with a free-text description and a list of tags supplied at construction.
 */
using System;
using System.Collections.Generic;

namespace Rallato.Controls.WPF.MVVM
{
    public class TaggedCommand : RelayCommand
    {
        #region Properties

        public string Description { get; set; }
        /// <summary>
        /// Starts empty, so a null tags argument leaves an empty list rather than null; given tags
        /// are copied into it.
        /// </summary>
        public List<string> Tags { get; set; } = new List<string>();

        #endregion

        #region Constructors

        public TaggedCommand(string description, Action<Object> execute, IEnumerable<string> tags)
            : base(execute)
        {
            Description = description;
            if(tags != null)
            {
                Tags.AddRange((tags));
            }            
        }

        public TaggedCommand(string description, Action<object> execute, Func<object, bool> canExecute, IEnumerable<string> tags)
            : base(execute, canExecute)
        {
            Description = description;
            if (tags != null)
            {
                Tags.AddRange(tags);
            }
        }

        #endregion
    }
}
