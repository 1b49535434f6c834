/*
 * Declares a COM-visible user access rule made of boolean flags, with Serialize and Deserialize
 * converting it to and from a ByteVector. The flags fall into four groups, each with matching
 * getters and setters: triggers (finger bio, contactless, keyboard, external port), references
 * (terminal, smart card), controls (PIN, finger bio) and a bio substitution allowance.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("19FF1655-57B5-4255-9C42-486120B8FCA2")]
    public interface IMa5gUserAccessRule
    {
        ByteVector Serialize();

        void Deserialize(ByteVector buffer);



        bool GetTriggerCheckFingerBio();


        bool GetTriggerCheckContactless();


        bool GetTriggerCheckKeyboard();


        bool GetTriggerCheckExternalPort();



        bool GetReferenceCheckTerminal();


        bool GetReferenceCheckSmartCard();



        bool GetControlCheckPinControl();


        bool GetControlCheckFingerBioControl();



        bool GetAllowBioSubstitution();



        /// <summary>
        /// Setters follow the getters above one for one and in the same order.
        /// </summary>
        void SetTriggerCheckFingerBio(bool value);


        void SetTriggerCheckContactless(bool value);


        void SetTriggerCheckKeyboard(bool value);


        void SetTriggerCheckExternalPort(bool value);



        void SetReferenceCheckTerminal(bool value);


        void SetReferenceCheckSmartCard(bool value);



        void SetControlCheckPinControl(bool value);


        void SetControlCheckFingerBioControl(bool value);



        void SetAllowBioSubstitution(bool value);
    }
}
