/*
 * Console entry point that creates a GestorEnvio, calls LectorCupones once and prints a success
 * message, or writes any exception to the console instead.
 */
using GestorCupones;
using System;

namespace Rennono.Sinc
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                GestorEnvio gestorEnvio = new GestorEnvio();
                gestorEnvio.LectorCupones();
                Console.Write("Cupones enviados correctamente");
            } 
            catch (Exception ex)
            {
                // Main returns normally after this, so failures do not change the exit code.
                Console.Write(ex);
            }
        }
    }
}
