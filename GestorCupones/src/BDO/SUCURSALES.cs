/*
 * Branch row that is joined to coupons by code, giving the branch and region sent with each
 * coupon.
 */
namespace GestorCupones.BDO
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public partial class SUCURSALES
    {
        /// <summary>
        /// Join key against CUPON_PROMO.COD_SUCURSAL. Coupons with no matching branch are left out
        /// of shipments.
        /// </summary>
        public string COD_SUCURSAL { get; set; }

        public string NOMBRE_SUCURSAL { get; set; }

        public bool? ACTIVO { get; set; }

        public string SERVIDOR { get; set; }

        public string DIRECCION { get; set; }

        public string TELEFONO { get; set; }

        public string SUC_II { get; set; }

        public string COD_TIPO_REST { get; set; }

        /// <summary>
        /// A null region is sent as 0.
        /// </summary>
        public byte? ID_REGION { get; set; }

        public int? NRO_SILLAS { get; set; }
    }
}
