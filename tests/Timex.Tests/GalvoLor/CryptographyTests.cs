/*
 * Checks the order that encryption needs. Turning it on fails with NoSetCryptographicKey until a
 * key is created and sent. After that, commands still work through the same Sdk, while a second,
 * plain Sdk gets no answer until encryption is turned off.
 */
using System;
using TallaRen.GalvoLor;
using TallaRen.GalvoLor.Communication;
using TallaRen.GalvoLor.Data;
using Xunit;

namespace Timex.Tests.GalvoLor
{
    /// <summary>
    /// Encrypted traffic: the key is set and sent, encryption goes on and off.
    /// </summary>
    public class CryptographyTests
    {
        [Fact]
        public void CommandsWorkEncryptedOnceTheKeyIsSentAndEncryptionIsOn()
        {
            using (var controller = Controllers.Start())
            {
                var sdk = Controllers.Connect(controller);
                Assert.Equal(EErrors.NoSetCryptographicKey,
                    Assert.Throws<GalvoLorException>(() => sdk.ChangeCryptographyState(ECryptographicState.TurnOn)).Error);
                // AES256 uses a 256-bit key, which is 32 bytes.
                Assert.Equal(32, sdk.SetCryptographicKey(ECryptographicType.AES256).Length);
                sdk.SendCryptographicKey();
                sdk.ChangeCryptographyState(ECryptographicState.TurnOn);

                Assert.True(sdk.GetDescriptor().IsCryptOn);
                sdk.ActionDoor(0, EDoorCommand.Open);
                Assert.True(sdk.CheckOpenDoors()[0]);

                // Plain requests get no answer now.
                var plain = new Sdk { ConnectionProperties = new ConnectionProperties("127.0.0.1", (ushort) controller.Port, 0, 500, 500, 500, 10, 1, 1) };
                Assert.ThrowsAny<Exception>(() => plain.ReadEventCount());

                sdk.ChangeCryptographyState(ECryptographicState.TurnOff);
                // After TurnOff the plain Sdk is answered again and reports encryption off.
                Assert.False(plain.GetDescriptor().IsCryptOn);
            }
        }
    }
}
