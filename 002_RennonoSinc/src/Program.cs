using GestorCupones;
using System;

namespace Rennono.Sinc
{
    class Program
    {
        static void Main(string[] args)
        {
            GestorEnvio gestorEnvio = new GestorEnvio();
            // Construction stays outside the try, so a constructor exception is not caught and
            // ends the job unhandled.
            try
            {
                gestorEnvio.LectorCupones();
                Console.Write("Cupones enviados correctamente");
            } 
            catch (Exception ex)
            {
                // Only the message is printed; stack trace and inner exceptions are lost.
                Console.Write(ex.Message);
            }
        }
    }
}
