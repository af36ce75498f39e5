using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Globalization;

namespace TorveNia
{
    /// <summary>
    /// Clase base de datos.
    /// </summary>
    public class Data : IDisposable
    {

		#region Variables Globales

		// Datos Primarios
        private string _CadenaConexion;
        private List<SQLiteSentencia> _Sentencias = new List<SQLiteSentencia>();

        // Línea de conexión
        private SqlConnection _SQLConexion;
        private SqlTransaction _SQLTransaccion;

        // Tipo BD
        private DBTipo _TipoBaseDatos;

        #endregion Variables Globales




        #region Externos

        /// <summary>
        /// Convierte un valor de un Object en el tipo T.
        /// </summary>
        /// <typeparam name="T">Tipo al que se desea convertir el dato.</typeparam>
        /// <param name="dato">Dato recibido.</param>
        /// <returns></returns>
        public T ParsearDato<T>(Object dato)
        {
            // DBNull and, for types other than String, an unmatched T both give default(T). So 0,
            // false or DateTime.MinValue cannot be told apart from a database NULL.
            if (!Convert.IsDBNull(dato))
            {
                if (typeof(T) == typeof(String))
                {
                    // A null reference here, as opposed to DBNull, gives String.Empty instead of
                    // null.
                    if (dato != null)
                    {
                        return (T)(Object)(dato.ToString());
                    }
                    else
                    {
                        return (T)(Object)(String.Empty);
                    }
                }
                else if (typeof(T) == typeof(Byte))
                {
                    // Numeric types go through ToString and Parse with the current culture. Text
                    // that does not fit the type, or is out of range, throws FormatException or
                    // OverflowException.
                    return (T)(Object)(Byte.Parse(dato.ToString()));
                }
                else if (typeof(T) == typeof(Int16))
                {
                    return (T)(Object)(Int16.Parse(dato.ToString()));
                }
                else if (typeof(T) == typeof(Int32))
                {
                    return (T)(Object)(Int32.Parse(dato.ToString()));
                }
                else if (typeof(T) == typeof(Int64))
                {
                    return (T)(Object)(Int64.Parse(dato.ToString()));
                }
                else if (typeof(T) == typeof(DateTime))
                {
                    // DateTime and Boolean are cast, not parsed, so dato must already be of that
                    // type or InvalidCastException is thrown.
                    return (T)(Object)((DateTime)dato);
                }
                else if (typeof(T) == typeof(Boolean))
                {
                    return (T)(Object)((Boolean)dato);
                }
                else if (typeof(T) == typeof(Double))
                {
                    return (T)(Object)(Double.Parse(dato.ToString()));
                }
                else if (typeof(T) == typeof(Single))
                {
                    return (T)(Object)(Single.Parse(dato.ToString()));
                }
                else if (typeof(T) == typeof(Decimal))
                {
                    return (T)(Object)(Decimal.Parse(dato.ToString()));
                }
            }
            return default(T);
        }




        #region Formateo de Parámetros

		/// <summary>
        /// Devuelve el mismo ID pero en tipo Parametro y formateado.
        /// </summary>
        /// <param name="ID">ID a formatear.</param>
        public Parametro FormatearParametro(Int64 ID)
        {
            // IDs of zero or less are treated as "no ID" and sent as NULL.
            if (ID > 0)
            {
                return new Parametro(ID.ToString(), false);
            }
            else
            {
                return new Parametro("null", false);
            }
        }

        /// <summary>
        /// Devuelve el valor numérico en tipo Parámetro y formateado.
        /// </summary>
        /// <param name="valor">Valor a formatear.</param>
        public Parametro FormatearParametro(Double valor)
        {
            // The double is formatted with the current culture, and a comma decimal separator is
            // changed to a point. Example: 1234,5 under es-ES becomes "1234.5". Cultures with a
            // grouping separator would leave extra points or commas in the text.
            return new Parametro(valor.ToString().Replace(",", "."), false);
        }

        /// <summary>
        /// Devuelve la fecha en formato en tipo Parámetro y formateada.
        /// </summary>
        /// <param name="fecha">Fecha a formatear.</param>
        public Parametro FormatearParametro(DateTime fecha)
        {
            // DateTime.MinValue stands for "no date" and is sent as NULL.
            if (fecha == DateTime.MinValue)
            {
                return new Parametro("null", false);
            }
            else
            {
                // The yyyyMMdd HH:mm form drops seconds. Example: 5 March 2021 14:07:59 becomes
                // "20210305 14:07". It is marked as a string, so Valor wraps it in quotes.
                return new Parametro(fecha.ToString("yyyyMMdd HH:mm"), true);
            }
        }

        /// <summary>
        /// Devuelve el booleano en formato en tipo Parametro y formateado.
        /// </summary>
        /// <param name="boleano">Booleano a formatear.</param>
        public Parametro FormatearParametro(Boolean boleano)
        {
            if (!boleano)
            {
                return new Parametro("0", false);
            }
            else
            {
                return new Parametro("1", false);
            }
        }

        #endregion Formateo de Parámetros




        /// <summary>
        /// Devuelve una bandera que indica si la transacción está en ejecución o no.
        /// </summary>
        public Boolean EstaEnTransaccion
        {
            get
            {
                Boolean toRet = false;

                // Only MSSQL keeps transaction state. SQLite always reports false.
                switch (_TipoBaseDatos)
                {
                    case DBTipo.SQLite:
                        break;
                    case DBTipo.MSSQL:
                        if(_SQLTransaccion != null) { toRet = true; }
                        break;
                }

                return toRet;
            }
        }

        /// <summary>
        /// Abre una transacción.
        /// </summary>
        public void AbrirTransaccion()
        {
            try
            {
                switch (_TipoBaseDatos)
                {
                    case DBTipo.SQLite:
                        break;
                    case DBTipo.MSSQL:
                        // The connection must be closed here. Open throws on a connection that is
                        // already open. Any failure is thrown again with the original exception
                        // inside.
                        this._SQLConexion.Open();
                        // Serializable holds range locks until commit or rollback, so other
                        // sessions touching the same rows wait. Keep transactions short.
                        this._SQLTransaccion = this._SQLConexion.BeginTransaction(IsolationLevel.Serializable);
                        break;
                }
            }
            catch(Exception ex)
            {
                throw new Exception("No se pudo abrir la transacción.", ex);
            }
        }

        /// <summary>
        /// Realiza el Commit de la Transaccion pendiente.
        /// </summary>
        public void CommitTransaccion()
        {
            switch (_TipoBaseDatos)
            {
                case DBTipo.SQLite:
                    break;
                case DBTipo.MSSQL:
                    // Throws NullReferenceException if no transaction is open. Clearing the field
                    // afterwards lets later commands close their own connection again.
                    _SQLTransaccion.Commit();
                    _SQLTransaccion = null;
                    if (_SQLConexion != null)
                    {
                        _SQLConexion.Close();
                    }
                    break;
            }
        }

        /// <summary>
        /// Realiza el Rollback de la Transaccion pendiente.
        /// </summary>
        public void RollbackTransaccion()
        {
            switch (_TipoBaseDatos)
            {
                case DBTipo.SQLite:
                    break;
                case DBTipo.MSSQL:
                    // Same as commit: a transaction must be open, and the connection is closed
                    // afterwards.
                    _SQLTransaccion.Rollback();
                    _SQLTransaccion = null;
                    if (_SQLConexion != null)
                    {
                        _SQLConexion.Close();
                    }
                    break;
            }
        }


        public Boolean CheckDB()
        {
            switch (_TipoBaseDatos)
            {
                case DBTipo.SQLite:
                    break;
                case DBTipo.MSSQL:
                    try
                    {
                        this._SQLConexion.Open();
                        this._SQLConexion.Close();
                        return true;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
            }

            return false;
        }

        #endregion Externos




        #region Internos

		/// <summary>
        /// Crea el acceso a la Base de Datos según la cadena de conexión y el tipo de base de datos.
        /// </summary>
        /// <param name="cadenaConexion">Cadena de conexión a la base de datos.</param>
        /// <param name="tipoBaseDatos">Tipo de base de datos: MSSQL o SQLite.</param>
        public Data(String cadenaConexion, DBTipo tipoBaseDatos)
        {
            this._CadenaConexion = cadenaConexion;
            this._TipoBaseDatos = tipoBaseDatos;

            switch (_TipoBaseDatos)
            {
                case DBTipo.SQLite:
                    // NO HAGO NADA!!
                    break;
                case DBTipo.MSSQL:
                    // The connection is created once and reused by every command. It is opened and
                    // closed per call, not per object.
                    _SQLConexion = new SqlConnection(this._CadenaConexion);
                    break;
            }
        }

        #endregion Internos




        #region Sentencias SQL

        /// <summary>
        /// Modifica, Inserta, Borra o extrae datos dependiendo del tipo de Conexión y el tipo de sentencia enviado. Devuelve un scalar en caso de Insert.
        /// </summary>
        /// <param name="sentencia">Clase <strong>Sentencia</strong>.
        /// En la clase Sentencia se deben pasar los siguientes datos para ejecutar
        /// un stored procedure.
        /// 
        /// Sentencia.Nombre = Debe llevar el nombre del stored procedure al que se le van
        ///                    a pasar los parametros, ej: SP_ObtenerTablaPorColumnaNumerica
        /// 
        /// Sentencia.Tipo = Para stored procedures que lanzan consultas select se debe
        ///                  usar el tipo Select, porque se necesita devolver los datos.
        /// 
        /// Sentencia.AgregarParametro(...) = Agrega los parametros que van a ser pasados
        ///               al stored procedure, en el orden de envio.
        /// </param>
        public DBRespuesta SQL(Sentencia sentencia)
        {
            DBRespuesta respuesta = new DBRespuesta();

            switch (_TipoBaseDatos)
            {
                case DBTipo.SQLite:
                    break;
                case DBTipo.MSSQL:
                    respuesta = MSSQL(sentencia);
                    break;
            }

            return respuesta; 
        }

        private DBRespuesta MSSQL(Sentencia sentencia)
        {
            // The procedure name is joined into the command text unchanged, so Nombre must be a
            // procedure name only. Values never go into the text, only the placeholders @p0, @p1
            // and so on, in the order they were added. Example: two parameters build "exec SP_X
            // @p0, @p1".
            String Sentencia = "exec " + sentencia.Nombre + " ";
            DBRespuesta respuesta = new DBRespuesta();
            List<SqlParameter> parametrosSQL = new List<SqlParameter>();
            SqlCommand comandoSQL = null;

            try
            {
                for (int i = 0; i < sentencia.Parametros.Length; i++)
                {
                    // The placeholder index is formatted with invariant culture so the names stay
                    // plain ASCII digits.
                    String nombreParametro = "@p" + i.ToString(CultureInfo.InvariantCulture);
                    Sentencia += nombreParametro;
                    parametrosSQL.Add(new SqlParameter(nombreParametro, ObtenerValorParametro(sentencia.Parametros[i])));
                    if (i < sentencia.Parametros.Length - 1)
                    {
                        Sentencia += ", ";
                    }
                }

                // Me aseguro de que la conexión esté abierta.
                if (this._SQLConexion.State == ConnectionState.Closed)
                {
                    this._SQLConexion.Open();
                }

                // A command for an open transaction must be created with that transaction or
                // SqlClient rejects it. Sentencia.EsTransaccion must be true exactly when
                // AbrirTransaccion has been called and not yet committed or rolled back.
                if (!sentencia.EsTransaccion)
                {
                    comandoSQL = new SqlCommand(Sentencia, _SQLConexion);
                }
                else
                {
                    comandoSQL = new SqlCommand(Sentencia, _SQLConexion, _SQLTransaccion);
                }
                comandoSQL.Parameters.AddRange(parametrosSQL.ToArray());
                
                // Comando Utilizado.
                switch (sentencia.Tipo)
                {
                    case SentenciaTipo.Select:
                        using (SqlDataAdapter adapter = new SqlDataAdapter())
                        {
                            DataSet data = new DataSet();

                            adapter.SelectCommand = comandoSQL;
                            adapter.Fill(data, "Datos");
                            // Only the first result set is returned. Any later result sets filled into
                            // the DataSet are dropped.
                            respuesta.DataView = data.Tables[0].DefaultView;
                        }
                        break;
                    case SentenciaTipo.Insert:
                        // ExecuteScalar returns the first column of the first row, such as a new
                        // ID the procedure selects. Scalar stays null when no row comes back. A
                        // DBNull result becomes an empty string.
                        Object scalar = comandoSQL.ExecuteScalar();
                        if (scalar != null)
                        {
                            respuesta.Scalar = scalar.ToString();
                        }
                        break;
                    case SentenciaTipo.Update:
                        comandoSQL.ExecuteNonQuery();
                        break;
                    case SentenciaTipo.Delete:
                        comandoSQL.ExecuteNonQuery();
                        break;

                    case SentenciaTipo.Scalar:
                        Object scalar2 = comandoSQL.ExecuteScalar();
                        if (scalar2 != null)
                        {
                            respuesta.Scalar = scalar2.ToString();
                        }
                        break;
                }

                respuesta.Respuesta = DBRespuestaTipo.Correcto;

                return respuesta;
            }
            catch (SqlException SQLException)
            {

                // Only SqlException is caught and thrown again. Other exceptions pass through
                // unchanged, and the finally block runs in both cases.
                throw SQLException;
            }
            finally
            {
                // Outside a transaction the connection is closed after every command. Inside one
                // it stays open, because the transaction is bound to it and needs it until commit
                // or rollback. The command is disposed in both cases.
                if (comandoSQL != null)
                {
                    comandoSQL.Dispose();
                }
                if (this._SQLTransaccion == null)
                {
                    this._SQLConexion.Close();
                }
            }
        }

        private static Object ObtenerValorParametro(Parametro parametro)
        {
            // A null entry in Sentencia.Parametros is valid and is sent as DBNull.
            if (parametro == null)
            {
                return DBNull.Value;
            }

            String valor = parametro.Valor;
            if (parametro.EsString)
            {
                // Parametro.Valor on a string parameter returns the text wrapped in single quotes
                // with each quote doubled. This strips the outer quotes and halves the doubled
                // ones, so the SqlParameter gets the raw text back. Example: O'Neil is read as
                // 'O''Neil' and becomes O'Neil again.
                return valor.Substring(1, valor.Length - 2).Replace("''", "'");
            }

            // Non-string parameters carry their value as text. The word "null" in any case, or a
            // null value, is sent as DBNull. That covers the "null" that FormatearParametro
            // returns for IDs of zero or less and for DateTime.MinValue.
            if (valor == null || String.Equals(valor.Trim(), "null", StringComparison.OrdinalIgnoreCase))
            {
                return DBNull.Value;
            }

            Int64 entero;
            // Text is tried as an integer first, then as a decimal, then as a double, all with
            // invariant culture. So "15" goes as Int64, "1.5" as Decimal, and "1E400" falls
            // through to Double. Anything that parses as none of them is sent as a string.
            if (Int64.TryParse(valor, NumberStyles.Integer, CultureInfo.InvariantCulture, out entero))
            {
                return entero;
            }

            Decimal decimalValor;
            if (Decimal.TryParse(valor, NumberStyles.Float, CultureInfo.InvariantCulture, out decimalValor))
            {
                return decimalValor;
            }

            Double doble;
            if (Double.TryParse(valor, NumberStyles.Float, CultureInfo.InvariantCulture, out doble))
            {
                return doble;
            }

            return valor;
        }

        /// <summary>
        /// Permite ejecutar un comando SQL de cualquier tipo.
        /// </summary>
        /// <param name="sentencia">Clase <strong>Sentencia</strong>.</param>
        public DBRespuesta SQLRaw(Sentencia sentencia)
        {
            DBRespuesta respuesta = new DBRespuesta();

            switch (_TipoBaseDatos)
            {
                case DBTipo.SQLite:
                    break;
                case DBTipo.MSSQL:
                    respuesta = MSSQLRaw(sentencia);
                    break;
            }

            return respuesta;
        }

        private DBRespuesta MSSQLRaw(Sentencia sentencia)
        {
            DBRespuesta respuesta = new DBRespuesta();
            SqlCommand comandoSQL = null;

            try
            {
                // Me aseguro de que la conexión esté abierta.
                if (this._SQLConexion.State == ConnectionState.Closed)
                {
                    this._SQLConexion.Open();
                }

                if (!sentencia.EsTransaccion)
                {
                    // Nombre is run as the full SQL text with no parameters, so any values must
                    // already be in it. String values built through Parametro.Valor come quoted
                    // with single quotes doubled.
                    comandoSQL = new SqlCommand(sentencia.Nombre, _SQLConexion);
                }
                else
                {
                    comandoSQL = new SqlCommand(sentencia.Nombre, _SQLConexion, _SQLTransaccion);
                }

                switch (sentencia.Tipo)
                {
                    case SentenciaTipo.Select:
                        using (SqlDataAdapter adapter = new SqlDataAdapter())
                        {
                            DataSet data = new DataSet();

                            adapter.SelectCommand = comandoSQL;
                            adapter.Fill(data, "Datos");
                            respuesta.DataView = data.Tables[0].DefaultView;
                        }
                        break;
                    case SentenciaTipo.Insert:
                        Object scalar = comandoSQL.ExecuteScalar();
                        if (scalar != null)
                        {
                            respuesta.Scalar = scalar.ToString();
                        }
                        break;
                    case SentenciaTipo.Update:
                        comandoSQL.ExecuteNonQuery();
                        break;
                    case SentenciaTipo.Delete:
                        comandoSQL.ExecuteNonQuery();
                        break;
                    case SentenciaTipo.Scalar:
                        Object scalar2 = comandoSQL.ExecuteScalar();
                        if (scalar2 != null)
                        {
                            respuesta.Scalar = scalar2.ToString();
                        }
                        break;
                }

                respuesta.Respuesta = DBRespuestaTipo.Correcto;
                return respuesta;
            }
            catch (SqlException SQLException)
            {

                throw SQLException;
            }
            finally
            {
                // As in MSSQL, the command is disposed, and the connection stays open only while a
                // transaction is active.
                if (comandoSQL != null)
                {
                    comandoSQL.Dispose();
                }
                if (this._SQLTransaccion == null)
                {
                    this._SQLConexion.Close();
                }
            }
        }

        #endregion Sentencias SQL




        #region IDisposable Members

        /// <summary>
        /// Realiza las tareas necesarias para liberar los recursos no administrados en uso.
        /// </summary>
        public void Dispose()
        {
            // Se puede llamar a Dispose de forma repetida sin causar excepciones.
            if (this._SQLConexion != null)
            {
                // Close only. Calling it again, or after a commit, does nothing, and the object
                // can still be used afterwards.
                this._SQLConexion.Close();
            }
        }

        #endregion IDisposable Members

        #region SQLiteSentencias

        private void PoblarSentencias()
        {
            this._Sentencias.Clear();
        }

        private void PoblarSentenciasInsert()
        {
            this._Sentencias.Clear();
        }

        private void PoblarSentenciasUpdate()
        {
            this._Sentencias.Clear();
        }

        private void PoblarSentenciasDelete()
        {
            this._Sentencias.Clear();
        }

        #endregion SQLiteSentencias
    }

    /// <summary>
    /// Devuelve los datos obtenidos desde la base de datos y un mensaje indicando el estado del método utilizado.
    /// </summary>
    public class DBRespuesta
    {
        private DBRespuestaTipo _Respuesta;
        private String _Scalar;
        /// <summary>
        /// With no Select run, DataView is an empty view, not null.
        /// </summary>
        private DataView _DataView = new DataView();

        public DataView DataView
        {
            get { return this._DataView; }
            set { this._DataView = value; }
        }

        public DBRespuestaTipo Respuesta
        {
            get { return this._Respuesta; }
            set { this._Respuesta = value; }
        }

        public String Scalar
        {
            get { return this._Scalar; }
            set { this._Scalar = value; }
        }
    }

    /// <summary>
    /// Clase con datos de un Parámetro.
    /// </summary>
    [Serializable]
    public class Parametro
    {
        private String _Valor;
        private Boolean _EsString;

        public Parametro()
        {
        }

        /// <summary>
        /// Valor que no es texto (números, 0/1, null).
        /// </summary>
        public Parametro(String valor) : this(valor, false)
        {
        }

        public Parametro(String valor, Boolean esString)
        {
            this._EsString = esString;
            this._Valor = valor;
        }


        public String Valor
        {
            get
            {
                if (this._EsString)
                {
                    // Quotes inside the value are doubled and the whole value is wrapped in single
                    // quotes. Example: O'Neil gives 'O''Neil'. A null value gives just two quotes.
                    return "'" + (this._Valor == null ? null : this._Valor.Replace("'", "''")) + "'";
                }
                else
                {
                    return this._Valor;
                }
            }
            set
            {
                this._Valor = value;
            }
        }

        public Boolean EsString
        {
            get { return this._EsString; }
            set { this._EsString = value; }
        }
    }

    /// <summary>
    /// Clase con datos de una sentencia.
    /// </summary>
    [Serializable]
    public class Sentencia
    {
        private String _Nombre;
        private Parametro[] _Parametros = new Parametro[0];
        private Boolean _EsTransaccion;
        private SentenciaTipo _TipoSenteciaSql;

        public String Nombre
        {
            get { return this._Nombre; }
            set { this._Nombre = value; }
        }

        public Parametro[] Parametros
        {
            get { return this._Parametros; }
        }

        public Boolean EsTransaccion
        {
            get { return _EsTransaccion; }
            set { _EsTransaccion = value; }
        }

        public void AgregarParametro(Parametro parametro)
        {
            // The array is copied with one more slot, so parameters keep their order of addition.
            // That order becomes @p0, @p1 and so on.
            Parametro[] aux = new Parametro[_Parametros.Length + 1];
            for (int i = 0; i < _Parametros.Length; i++)
            {
                aux[i] = _Parametros[i];
            }
            aux[_Parametros.Length] = parametro;
            _Parametros = aux;
        }

        public SentenciaTipo Tipo
        {
            get { return this._TipoSenteciaSql; }
            set { this._TipoSenteciaSql = value; }
        }
    }

    [Serializable]
    internal class SQLiteSentencia
    {
        public SQLiteSentencia()
        {

        }

        public SQLiteSentencia(String nombre, String sentencia)
        {
            this._Nombre = nombre;
            this._Sentencia = sentencia;
        }

        private String _Nombre;
        private String _Sentencia;

        public String Nombre
        {
            get { return this._Nombre; }
            set { this._Nombre = value; }
        }

        public String Sentencia
        {
            get { return this._Sentencia; }
            set { this._Sentencia = value; }
        }
    }

    public enum SentenciaTipo
    {
        Select = 1,
        Insert = 2,
        Update = 3,
        Delete = 4,
        Scalar = 5
    }

    public enum TipoSentenciaSql
    {
        Select = 1,
        Insert = 2,
        Update = 3,
        Delete = 4
    }

    public enum TipoBaseDatos
    {
        SQLite = 1,
        SqlServer = 2,
        MySQL = 3,
        Otros = 4
    }

    public enum DBTipo
    {
        SQLite = 1,
        MSSQL = 2,
        MySQL = 3,
        Otros = 4
    }

    /// <summary>
    /// Indica si la consulta realizada a la base de datos fue correcta o si se produjo algún error.
    /// </summary>
    public enum DBRespuestaTipo
    {
        ErrorDesconocido = 0,
        Correcto = 1,
        ErrorBloqueado = 2,
        ErrorConcurrencia = 3
    }
}
