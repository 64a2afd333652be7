using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Bralerio.Shared.CommonLibrary
{
    /// <summary>
    /// Named values handed to a data access call
    /// </summary>
    public class DBParameters
    {
        private Dictionary<string, IDbDataParameter> parameters = new Dictionary<string, IDbDataParameter>();

        /// <summary>
        /// Adds a value under its name
        /// </summary>
        public void Add(string name, object value)
        {
            parameters.Add(name, new SqlParameter(name, value));
        }

        /// <summary>
        /// Returns the entry added under the name
        /// </summary>
        public IDbDataParameter Item(string name)
        {
            return parameters[name];
        }
    }
}
