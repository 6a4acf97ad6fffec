/*
 * Checks that CryptoUtils.Encriptar gives a fixed Base64 text for a coupon label and that
 * Desencriptar restores it.
 */
using Rennono.Comun.Utils;
using Xunit;

namespace Pruebas
{
    public class CryptoUtilsPruebas
    {
        [Fact]
        public void EncriptaYDesencriptaUnTexto()
        {
            var encriptado = CryptoUtils.Encriptar("Cupon C001");

            Assert.Equal("NQg0PxBzwQYK4X1Iz8a1nA==", encriptado);
            Assert.Equal("Cupon C001", CryptoUtils.Desencriptar(encriptado));
        }
    }
}
