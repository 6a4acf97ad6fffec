/*
 * Runs the RennonoSinc program in-process against a freshly built SQLite file, BD_COI.db, and
 * checks which pending coupons it posts and marks as sent. Each test rebuilds the file with
 * CrearBase. EjecutarPrograma then captures console output, optionally starts the ApiCupones
 * listener at the URL_ENVIO setting, and invokes the program's entry point with no arguments. The
 * test then checks the listener's Recibidos list and the ENVIADO flags read through Enviados.
 */
using Microsoft.Data.Sqlite;
using Stubs;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Pruebas
{
    public class EnvioCuponesPruebas
    {
        private readonly ApiCupones api = new ApiCupones();
        private static readonly DateTime FECHA = new DateTime(2026, 12, 1, 10, 30, 0);

        private static object Ejecutar(string sql, params object[] valores)
        {
            using (var conexion = new SqliteConnection("Data Source=BD_COI.db"))
            {
                conexion.Open();
                var comando = new SqliteCommand(sql, conexion);
                for (int i = 0; i < valores.Length; i++)
                {
                    comando.Parameters.AddWithValue("@p" + i, valores[i]);
                }
                return comando.ExecuteScalar();
            }
        }

        private static void CrearBase(params (string cupon, string sucursal, bool enviado)[] cupones)
        {
            // Pooled connections can keep the file open, so the pools are cleared before the file
            // is deleted.
            SqliteConnection.ClearAllPools();
            File.Delete("BD_COI.db");
            Ejecutar(File.ReadAllText("BD_COI.sql"));
            // S03 gets no region, and the first test expects its coupon to arrive with region 0.
            Ejecutar("INSERT INTO SUCURSALES (COD_SUCURSAL, ID_REGION) VALUES (@p0, @p1), (@p2, @p3), (@p4, @p5)", "S01", 1, "S02", 2, "S03", DBNull.Value);
            for (int i = 0; i < cupones.Length; i++)
            {
                // Coupon i gets FECHA plus i days and factura 1500.50 plus i, so C004 at index 3
                // gets 1503.50 and FECHA plus 3 days.
                Ejecutar("INSERT INTO CUPON_PROMO (NRO_CUPON, FECHA, FACTURA, COD_SUCURSAL, ENVIADO) VALUES (@p0, @p1, @p2, @p3, @p4)",
                    cupones[i].cupon, FECHA.AddDays(i), 1500.50m + i, cupones[i].sucursal, cupones[i].enviado);
            }
        }

        private static object Enviados()
        {
            // Ordering by coupon number makes the text stable: C001 pending and C003 sent give
            // "C001=0 C003=1".
            return Ejecutar("SELECT group_concat(NRO_CUPON || '=' || ENVIADO, ' ') FROM (SELECT * FROM CUPON_PROMO ORDER BY NRO_CUPON)");
        }

        private string EjecutarPrograma(bool conApi)
        {
            var salida = new StringWriter();
            Console.SetOut(salida);
            if (conApi)
            {
                api.Iniciar(ConfigurationManager.AppSettings["URL_ENVIO"]);
            }
            Assembly.Load("RennonoSinc").EntryPoint.Invoke(null, new object[] { new string[0] });
            api.Detener();
            return salida.ToString();
        }

        [Fact]
        public void EnviaLosPendientesDeTresSucursalesYLosMarca()
        {
            CrearBase(("C001", "S01", false), ("C002", "S02", false), ("C003", "S01", true), ("C004", "S03", false));

            EjecutarPrograma(true);

            Assert.Equal(new[] { ("C001", "S01", (byte)1, 1500.50m, FECHA), ("C002", "S02", (byte)2, 1501.50m, FECHA.AddDays(1)), ("C004", "S03", (byte)0, 1503.50m, FECHA.AddDays(3)) },
                Assert.Single(api.Recibidos).Select(c => (c.numeroCupon, c.codigoSucursal, c.codigoRegion, c.factura, c.fecha)).OrderBy(c => c));
            Assert.Equal("C001=1 C002=1 C003=1 C004=1", Enviados());
        }

        [Fact]
        public void SinPendientesNoEnviaNada()
        {
            CrearBase(("C003", "S01", true));

            EjecutarPrograma(true);

            Assert.Empty(api.Recibidos);
            Assert.Equal("C003=1", Enviados());
        }

        [Fact]
        public void SinApiTerminaSinMarcarNada()
        {
            CrearBase(("C001", "S01", false));

            var salida = EjecutarPrograma(false);

            Assert.DoesNotContain("correctamente", salida);
            Assert.DoesNotContain("NullReference", salida);
            Assert.Equal("C001=0", Enviados());
        }
    }
}
