/*
 * Holds one coupon as plain data: an invoice amount, coupon number, region and branch codes, and a
 * date.
 */
using System;

namespace Rennono.Comun.Modelos
{
    public class Cupon
    {
        public decimal factura { get; set; }
        public string numeroCupon { get; set; }
        public byte codigoRegion { get; set; }
        public string codigoSucursal { get; set; }
        public DateTime fecha { get; set; }
    }
}
