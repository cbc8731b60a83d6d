/*
 * Multi-choice answer kept as a list of integer ids and stored in the response text as a
 * comma-joined string. The list is built lazily from the text on first read, and Add and the Value
 * setter rewrite the text afterwards. The two stay in step only when changes go through those
 * members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Data;
using System.Linq;

using Rallato.Common.Questionaire;
using Rallato.PORep.Questionaire;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;

namespace Rallato.Questionnaire.Responses
{
    [DataContract()]
    public class ResponseList : Response
    {
        private List<int> _Value;

        /// <summary>
        /// list response from a comma separated list of ids
        /// </summary>
        public ResponseList(string list)
            : base()
        {
            this.ResponseInfo = list;
        }

        public ResponseList(string list, short type)
            : base(type)
        {
            this.ResponseInfo = list;
        }

        public ResponseList(QResponseRecord record)
            : base(record)
        {
        }

        public ResponseList(short type) : base(type) { }

        public void Add(int id)
        {
            // Reading Value first builds the list from the text; duplicates are not checked, so
            // adding 7 twice stores "...,7,7".
            this.Value.Add(id);
            SetResponseInfo();
        }

        public bool Contains(int id)
        {
            return this.Value.Contains(id);
        }

        public void Clear()
        {
            // Setting null also clears the text to null, and the next read of Value then yields a
            // new empty list.
            this.Value = null;
        }

        [DataMemberAttribute(Name="value")]
        public List<int> Value
        {
            get
            {
                // if null, construct a value object off the respInfo
                if (_Value == null)
                {
                    _Value = new List<int>(5);

                    if (ResponseInfo != null)
                    {
                        // Splits on commas and spaces, dropping empty pieces and any token that is
                        // not an integer, so "3, 7,x,,12" becomes [3, 7, 12].
                        string[] values = ResponseInfo.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);

                        foreach (string value in values)
                        {
                            int id;

                            if (Int32.TryParse(value, out id))
                            {
                                _Value.Add(id);
                            }
                        }
                    }
                }

                return this._Value;
            }
            set
            {
                this._Value = value;
                SetResponseInfo();
            }
        }

        private void SetResponseInfo()
        {
            if (_Value != null)
            {
                this.ResponseInfo = String.Join(",", _Value.Select(i => i.ToString()).ToArray());
            }
            else
            {
                this.ResponseInfo = null;
            }
        }
    }
}
