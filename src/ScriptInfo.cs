/*
 * Plain holder pairing a script's file path, description and content.
 */
using System;

namespace VeldaTor
{
    public class ScriptInfo
    {
        public String FilePath;
        public String Description;
        public String ScriptContent;
    }
}
