/*
 * A plain holder for a project's name, folders, version numbers, id, target, build time and
 * settings, filled through its settable properties.
 */
using System;

namespace LANTALOR.Net.Utilities
{
    public class CProjInfo
    {
        /// <summary>
        /// After the parameterless constructor, the string and Settings properties are null and
        /// BuildDateTime is DateTime.MinValue until assigned.
        /// </summary>
        public string Name { get; set; }
        public string ProjectPath { get; set; }
        public string ProjectDir { get; set; }
        public string RuntimeDir { get; set; }
        public string LogicDir { get; set; }
        public string HMIDir { get; set; }
        public string IntermediateDir { get; set; }
        public uint MajorVersion { get; set; }
        public uint MinorVersion { get; set; }
        public Guid GUID { get; set; }
        public TargetType Target { get; set; }
        public DateTime BuildDateTime { get; set; }
        public CProjectSettings Settings { get; set; }

        //--------------------------------------------------------------------------------
        public void SetMajorVersion( uint majorVersion)
        {
            // Same effect as setting MajorVersion directly; SetMinorVersion does likewise for
            // MinorVersion.
            MajorVersion = majorVersion;
        }
        //--------------------------------------------------------------------------------
        public void SetMinorVersion( uint minorVersion)
        {
            MinorVersion = minorVersion;
        }
        //-----------------------------------------------------------------------------
        public CProjInfo() { }
    }
}
