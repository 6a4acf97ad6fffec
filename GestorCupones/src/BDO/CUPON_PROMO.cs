/*
 * Row of the coupon table, read when building shipments and updated after the API confirms them.
 */
namespace GestorCupones.BDO
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public partial class CUPON_PROMO
    {
        /// <summary>
        /// Matched against each coupon number that the API returns, to find the row to mark.
        /// </summary>
        public string NRO_CUPON { get; set; }

        public string ID_PROMO { get; set; }

        public DateTime FECHA { get; set; }

        public decimal FACTURA { get; set; }

        public string NUM_AUTORIZACION { get; set; }

        public string COD_SUCURSAL { get; set; }

        public string NIT { get; set; }

        public string RAZON_SOCIAL { get; set; }

        /// <summary>
        /// False selects the row for sending. True is set once the API reports the coupon.
        /// </summary>
        public bool ENVIADO { get; set; }
    }
}
