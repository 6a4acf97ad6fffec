/*
 * Entity Framework context for the coupon database, exposing the CUPON_PROMO and SUCURSALES sets.
 * Its connection string is read from configuration and has fixed tokens swapped for literals
 * before the base context opens it.
 */
namespace GestorCupones.BDO
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Linq;
    using System.Configuration;

    public partial class BD_COIEntities : DbContext
    {
        public BD_COIEntities()
            : base(DesencriptarCS())
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The model must come from an existing mapping. Entity Framework calls this when it
            // would build the model from code, and the exception stops that.
            throw new UnintentionalCodeFirstException();
        }

        public virtual DbSet<CUPON_PROMO> CUPON_PROMO { get; set; }
        public virtual DbSet<SUCURSALES> SUCURSALES { get; set; }

        private static string DesencriptarCS()
        {
            var conString = ConfigurationManager.ConnectionStrings["BD_COIEntities"].ConnectionString;
            // The second swap runs only when the first token was found. A string without that
            // token is returned unchanged.
            if (conString.Contains("+OAQeaFU/VPIxR7VwmJjMA=="))
            {
                conString = conString.Replace("+OAQeaFU/VPIxR7VwmJjMA==", "usrBD_COI");
                if (conString.Contains("574X2a6DIsCk3JtpI03iMS=="))
                {
                    conString = conString.Replace("574X2a6DIsCk3JtpI03iMS==", "PASSWORD_PLACEHOLDER");
                }
            }
            return conString;
        }
    }
}
