/*
 * Holds an acquisition's file name and guid as two public fields.
 */
using System;

namespace Sample_Imaging_Application
{
    public class SampleAcquisition
    {
        public string Filename;
        public string Guid;
    }
}
