// Stand-in for the coupon web API (not reachable here): checks the Authorization header as
// WebApiUtils builds it, prints and keeps each post's coupons and answers a Resultado naming them.
using Newtonsoft.Json;
using Rennono.Comun.Modelos;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Stubs
{
    public class ApiCupones
    {
        private const string LLAVE_ENCRIPTADO = "<llave-encriptacion>";
        private readonly HttpListener escucha = new HttpListener();
        public List<List<Cupon>> Recibidos { get; } = new List<List<Cupon>>();

        public static void Main(string[] args)
        {
            new ApiCupones().Iniciar(args.Length > 0 ? args[0] : "http://localhost:5080/");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Iniciar(string prefijo)
        {
            escucha.Prefixes.Add(prefijo);
            escucha.Start();
            Console.WriteLine("API de cupones (stand-in) en " + prefijo);
            Task.Run(() =>
            {
                while (escucha.IsListening)
                {
                    Responder(escucha.GetContext());
                }
            });
        }

        public void Detener()
        {
            escucha.Close();
        }

        private void Responder(HttpListenerContext contexto)
        {
            var inicio = DateTime.Now;
            var respuesta = contexto.Response;
            var llave = MD5.HashData(Encoding.UTF8.GetBytes(LLAVE_ENCRIPTADO + inicio.ToString("yyyyMMdd")));
            if (contexto.Request.Headers["Authorization"] == "Basic " + Convert.ToHexString(llave).ToLower())
            {
                var resultado = new Resultado { cupons = new List<Resultado.Cupons>() };
                var cupones = new List<Cupon>();
                foreach (Envio envio in JsonConvert.DeserializeObject<List<Envio>>(new StreamReader(contexto.Request.InputStream).ReadToEnd()))
                {
                    var cupon = JsonConvert.DeserializeObject<Cupon>(Encoding.UTF8.GetString(Convert.FromBase64String(envio.cuponEncriptado)));
                    Console.WriteLine("Recibido: " + JsonConvert.SerializeObject(cupon));
                    cupones.Add(cupon);
                    resultado.cupons.Add(new Resultado.Cupons { cupon = cupon.numeroCupon, status = "RECIBIDO" });
                }
                Recibidos.Add(cupones);
                resultado.info = new Resultado.Info
                {
                    time_execution = (DateTime.Now - inicio).TotalMilliseconds + " ms",
                    server_status = "OK",
                    api_version = "v2",
                    client = contexto.Request.RemoteEndPoint.ToString()
                };
                var cuerpo = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(resultado));
                respuesta.OutputStream.Write(cuerpo, 0, cuerpo.Length);
            }
            else
            {
                respuesta.StatusCode = 401;
            }
            respuesta.Close();
        }
    }
}
