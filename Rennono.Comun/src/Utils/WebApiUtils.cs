/*
 * Posts any object as JSON to a web service and reads the reply as a Resultado. Post adds an
 * Authorization header built by GenerarLlaveAutorizacion. That value is a hash of a fixed key plus
 * today's local date, so both ends must agree on the day.
 */
using Rennono.Comun.Modelos;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Security.Cryptography;
using System.Text;

namespace Rennono.Comun.Utils
{
    public class WebApiUtils<T>
    {
        private RestClient cliente;
        private readonly string LLAVE_ENCRIPTADO = "<llave-encriptacion>";

        public Resultado Post(string uri, T data)
        {
            Resultado resultado = new Resultado();
            try
            {
                cliente = new RestClient(uri);

                var dataJson = JsonConvert.SerializeObject(data);

                var request = new RestRequest(uri, Method.POST);

                request.AddHeader("Authorization", "Basic " + GenerarLlaveAutorizacion());
                request.AddParameter("text/json", dataJson, ParameterType.RequestBody);

                // Content is parsed again below instead of using the typed data from this call.
                IRestResponse respuesta = cliente.Execute<Resultado>(request);

                resultado = JsonConvert.DeserializeObject<Resultado>(respuesta.Content);

            }
            catch(Exception exc)
            {
                // Failures are only written to the console, so the caller gets the empty Resultado
                // created above, whose cupons and info are null.
                Console.Write(exc.Message);
            }
            return resultado;
        }

        private string GenerarLlaveAutorizacion()
        {
            var objMd5 = new MD5CryptoServiceProvider();
            var codifica = Encoding.UTF8;
            // The date suffix changes at local midnight, so the header value differs from one day
            // to the next.
            var valorALlave = LLAVE_ENCRIPTADO + DateTime.Now.ToString("yyyyMMdd");

            byte[] hash = objMd5.ComputeHash(codifica.GetBytes(valorALlave));
            StringBuilder builder;

            builder = new StringBuilder();
            foreach (byte bt in hash)
            {
                // Two lowercase hex digits per byte turn the 16-byte hash into a 32-character
                // string.
                builder.Append(bt.ToString("x2").ToLower());
            }
            return builder.ToString();
        }
        
    }
}
