/*
 * Sends unsent coupons to a web API in one batch, then marks the ones the API reports as sent.
 * LectorCupones reads pending coupons, encodes each one and posts the batch. SettearCuponEnviado
 * then flags the returned coupons. Both use the same context instance, which the constructor
 * creates.
 */
using Rennono.Comun.Modelos;
using Rennono.Comun.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GestorCupones.BDO;
using Newtonsoft.Json;

namespace GestorCupones
{
    public class GestorEnvio
    {
        /// <summary>
        /// Shared by the read in LectorCupones and the updates in SettearCuponEnviado.
        /// </summary>
        BD_COIEntities entidades;
        WebApiUtils<List<Envio>> webApi;
        private readonly string URL_ENVIO = System.Configuration.ConfigurationManager.AppSettings["URL_ENVIO"];

        public GestorEnvio()
        {
            entidades = new BD_COIEntities();
        }

        public void LectorCupones()
        {
            try
            {

                // Inner join plus the ENVIADO filter: only unsent coupons whose branch exists are
                // read.
                var datos = (from cup in entidades.CUPON_PROMO
                             join suc in entidades.SUCURSALES on cup.COD_SUCURSAL equals suc.COD_SUCURSAL
                             where cup.ENVIADO == false
                             select new
                             {
                                 cup,
                                 suc
                             }).Select(h => new Cupon
                             {
                                 codigoRegion = h.suc.ID_REGION ?? 0,
                                 codigoSucursal = h.suc.COD_SUCURSAL,
                                 factura = h.cup.FACTURA,
                                 fecha = h.cup.FECHA,
                                 numeroCupon = h.cup.NRO_CUPON
                             }).ToList();

                // With no pending coupons nothing is posted or changed.
                if (datos.Count > 0)
                {
                    List<Envio> envios = new List<Envio>();

                    foreach (Cupon item in datos)
                    {
                        var data = JsonConvert.SerializeObject(item);                       
                        // Each payload is the coupon's JSON, as UTF-8 bytes, in Base64.
                        var cuponCodificado = Convert.ToBase64String(Encoding.UTF8.GetBytes(data));

                        var envio = new Envio
                        {
                            cuponEncriptado = cuponCodificado
                        };
                        envios.Add(envio);
                    }
                    webApi = new WebApiUtils<List<Envio>>();
                    // All coupons go in a single POST to the configured URL.
                    Resultado respuestaObtenida = webApi.Post(URL_ENVIO, envios);

                    // A null response or a null coupon list raises an error, so nothing is marked.
                    if (respuestaObtenida?.cupons == null)
                    {
                        throw new Exception("La API de cupones no devolvio un resultado");
                    }

                    if(respuestaObtenida.cupons.Count > 0)
                    {
                        SettearCuponEnviado(respuestaObtenida);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Write(ex.Message);
                // The bare throw rethrows the exception and keeps its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// For each returned coupon number, sets ENVIADO on the first matching row. First throws if
        /// a number has no row. Changes are saved after each coupon, so rows updated before a
        /// failure stay saved.
        /// </summary>
        private void SettearCuponEnviado(Resultado respuestaObtenida)
        {
            foreach (Resultado.Cupons cupon in respuestaObtenida.cupons)
            {
                var cuponEnviado = entidades.CUPON_PROMO.First(x => x.NRO_CUPON == cupon.cupon);
                cuponEnviado.ENVIADO = true;
                entidades.SaveChanges();
            }
        }

    }
}
