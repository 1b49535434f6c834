/*
 * Declares a COM-visible category with a uint id, a string title and an array of uint codes, each
 * with getter and setter.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("CAAE140B-746F-4AA1-8E1C-D6B07F46791D")]
    public interface IJobcodeCategory
    {
        uint[] GetCodes(); 
        
        uint GetId();

        string GetTitle();

        void SetCodes(uint[] value);

        void SetId(uint value);

        void SetTitle(string value);
    }
}
