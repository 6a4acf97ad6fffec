/*
 * Holds a single string property carrying an encrypted coupon text.
 */
namespace Rennono.Comun.Modelos
{
    public class Envio
    {
        public string cuponEncriptado { get; set; }
    }
}
