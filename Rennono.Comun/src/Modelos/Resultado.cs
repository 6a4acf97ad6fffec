/*
 * Shape of the JSON reply that WebApiUtils.Post deserializes into: a list of coupon and status
 * string pairs, plus an info block of execution time, server status, API version and client
 * strings.
 */
using System.Collections.Generic;

namespace Rennono.Comun.Modelos
{
    public class Resultado
    {
        public List<Cupons> cupons { get; set; }
        public Info info { get; set; }


        public class Cupons
        {
            public string cupon { get; set; }
            public string status { get; set; }
        }

        public class Info
        {
            public string time_execution { get; set; }

            public string server_status { get; set; }

            public string api_version { get; set; }

            public string client { get; set; }
        }
    }
}
