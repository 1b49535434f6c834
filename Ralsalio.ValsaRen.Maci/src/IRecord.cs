/*
 * Declares a COM-visible user record keyed by a string record id, with a duplicate template
 * detection setting. Biometric data sits in a list reached by uint index, user data fields are
 * keyed by name, and Check takes a DatabaseFormat and returns a StatusSet.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("735D5736-2058-4B54-9A79-85AFAF49340F")]
    public interface IRecord
    {
        string GetRecordId();

        void SetRecordId(string recordId);

        DuplicateTemplateDetection GetNoCheckOnTemplate();

        void SetNoCheckOnTemplate(DuplicateTemplateDetection noCheck);

        uint GetBioDataListSize();

        BioData GetBioData(uint index);

        void AddBioData(BioData bioData);

        void RemoveBioData(uint index);

        string[] GetUserDataNamesList();

        byte[] GetUserDataField(string name);

        void SetUserDataField(string name, byte[] value);

        void DeleteUserDataField(string name);

        StatusSet Check(DatabaseFormat format);
    }
}
