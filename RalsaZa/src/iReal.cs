/*
 * Turns projects, products, markers, AR objects and notifications into named database statements
 * and back. Each public method builds a Sentencia with a statement name, a statement type, the
 * current transaction flag and positional Parametro values, then runs it through the one shared
 * Data instance. Writers send booleans as 1 or 0, enums as integers, decimals with a dot, and
 * missing text as a bare null. The prv readers walk each DataView row, put the media base URL in
 * front of stored relative paths, and cascade downward: products load markers and notifications,
 * markers are reloaded as their concrete type and load AR objects, and AR objects load actions and
 * items. InsertMarker and UpdateMarker open a transaction on the shared instance, and the nested
 * insert methods copy its flag so that their statements join it.
 */
using TorveNia;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RalsaZa
{	
	/// <summary>
	/// Contains the Business Layer Methods
	/// </summary>
	public class iReal : IDisposable
	{
		#region Attributes
		
		/// <summary>
		/// Set only by the connection-string constructor, where it is used once to build the Data
		/// instance. With the ref constructor it stays null, and no other method in this class
		/// reads it.
		/// </summary>
		private string _ConnectionString;
		/// <summary>
		/// The one Data instance that runs every statement in this class. Each statement copies its
		/// EstaEnTransaccion flag just before it runs. A transaction opened by any method here, or
		/// by a caller that shares the instance, therefore covers every later statement until it is
		/// committed or rolled back.
		/// </summary>
		private Data _TorveNia;        
        /// <summary>
        /// Prefix joined by plain string concatenation to the relative paths that readers load, so
        /// it needs its own trailing separator. A base ending in "Media/" plus "p.jpg" gives
        /// ".../Media/p.jpg", but without the slash the result would be ".../Mediap.jpg". Only the
        /// read methods use it, and writers store paths exactly as the objects hold them.
        /// </summary>
        private string _MediaBaseUrl;

		#endregion
		
		#region Methods
		/// <summary>
		/// Disposes the Data instance even when it was handed in through the ref constructor, so a
		/// shared instance becomes unusable for its other holders after this call.
		/// </summary>
		public void Dispose()
		{
			// No commit or rollback is issued before disposal. A transaction still open on this
			// instance must be finished by whoever opened it before this is called.
			_TorveNia.Dispose();
		}
		
		/// <summary>
		/// Uses the caller's Data instance, so statements issued here join any transaction the
		/// caller has already opened on it.
		/// </summary>
		public iReal(ref Data data, string mediaBaseUrl)
		{
			// The reference itself is stored, so this object and the caller work on the same
			// connection and the same transaction flag. Nothing is opened or created here, and
			// _ConnectionString stays null.
			_TorveNia = data;
            // Stored exactly as given, with no separator added; see the _MediaBaseUrl field for
            // what the readers expect of it.
            _MediaBaseUrl = mediaBaseUrl;
		}
		
		/// <summary>
		/// Creates and owns its own Data connection for the given database type; Dispose releases
		/// it.
		/// </summary>
		public iReal(string connectionString, DBTipo databaseType, string mediaBaseUrl)
		{
			// Kept only so that the Data construction below can use it.
			_ConnectionString = connectionString;
            _MediaBaseUrl = mediaBaseUrl;
			// This instance creates its own Data object here. databaseType is passed straight
			// through and is not kept anywhere in this class.
			_TorveNia = new Data(_ConnectionString, databaseType);
		}

        #region Statistics & Notifications

        /// <summary>
        /// Returns every answer stored for the notification, or an empty array when there are none.
        /// </summary>
        public ProductNotificationAnswer[] GetProductNotificationAnswers(long notificationID)
        {
            // Every command and query here follows the same steps on a fresh Sentencia: set the
            // name, set the type, copy the transaction flag, append the positional parameters, and
            // only then run it through SQL.
            Sentencia sentencia = new Sentencia();

            // Nombre picks the database statement that runs. Renaming the C# method changes
            // nothing, but changing this string points the call at a different statement.
            sentencia.Nombre = "GetProductNotificationAnswers";
            // With the Select type the response carries rows in DataView, and the prv reader walks
            // them one by one.
            sentencia.Tipo = SentenciaTipo.Select;
            // Every statement copies the current transaction flag so it runs inside a transaction
            // opened by the caller or by UpdateMarker/InsertMarker.
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            // Numeric IDs go as plain ToString text without the text flag, as they do throughout
            // this class.
            sentencia.AgregarParametro(new Parametro(notificationID.ToString()));

            // An empty result gives a zero-length array and never null, because the reader sizes
            // its array from DataView.Count.
            return prvGetProductNotificationAnswers(sentencia);
        }

        /// <summary>
        /// Parameters are positional and must stay in this order: notification ID, data, latitude,
        /// longitude.
        /// </summary>
        public void InsertProductNotificationAnswer(long notificationID, string data, string latitude, string longitude)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "InsertProductNotificationAnswer";
            // Runs as Insert rather than Scalar, unlike the marker and AR object inserts, so no
            // new ID comes back from this call.
            sentencia.Tipo = SentenciaTipo.Insert;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            // The notification ID is the first positional value; data, latitude and longitude
            // follow it.
            sentencia.AgregarParametro(new Parametro(notificationID.ToString()));            
            // A second argument of true marks a value passed as text; a bare "null" is passed
            // without it so it reaches SQL as NULL rather than as the word null.
            sentencia.AgregarParametro(new Parametro(data, true));
            // Null and empty coordinates are both stored as NULL, so reading them back gives no
            // value and never an empty string.
            if (latitude != null && latitude != "")
                sentencia.AgregarParametro(new Parametro(latitude, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            // Each coordinate is checked on its own. A call with latitude "10.5" and an empty
            // longitude stores 10.5 and NULL.
            if (longitude != null && longitude != "")
                sentencia.AgregarParametro(new Parametro(longitude, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            
            // The DBRespuesta that SQL returns is ignored here, so the caller learns only whether
            // the call threw.
            _TorveNia.SQL(sentencia);
        }

        /// <summary>
        /// Removes one notification chosen by its own ID. DeleteProductNotifications below works on
        /// a whole product instead.
        /// </summary>
        public void DeleteProductNotification(long ID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "DeleteProductNotification";
            sentencia.Tipo = SentenciaTipo.Delete;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(ID.ToString()));

            _TorveNia.SQL(sentencia);
        }

        /// <summary>
        /// Without a date (DateTime.MinValue) the date parameter is sent as NULL, and the stored
        /// procedure decides what that covers.
        /// </summary>
        public void DeleteProductNotifications(long productID, DateTime date)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "DeleteProductNotifications";
            sentencia.Tipo = SentenciaTipo.Delete;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            // The product ID chooses which notifications are affected; the date, when given, is
            // the second and last value.
            sentencia.AgregarParametro(new Parametro(productID.ToString()));

            // Only the exact DateTime.MinValue default takes the NULL branch. Any later date is
            // sent with the text flag as year, month and day digits followed by the time on a
            // 24-hour clock.
            if (date > DateTime.MinValue)
                sentencia.AgregarParametro(new Parametro(date.ToString("yyyyMMdd HH:mm:ss"), true));
            else
                sentencia.AgregarParametro(new Parametro("null"));

            _TorveNia.SQL(sentencia);
        }

        /// <summary>
        /// The notification ID comes first here, and the product ID comes first in the insert; the
        /// other three values share the same order in both.
        /// </summary>
        public void UpdateProductNotification(ProductNotification productNotification)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "UpdateProductNotification";
            sentencia.Tipo = SentenciaTipo.Update;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            // The row is chosen by the notification's own ID. Its Date property is not among the
            // values sent; only Type, ExpirationDate and Data follow the ID.
            sentencia.AgregarParametro(new Parametro(productNotification.ID.ToString()));
            // Enums are stored as their integer value, so renumbering ProductNotificationType
            // changes the meaning of existing rows.
            sentencia.AgregarParametro(new Parametro(((int)productNotification.Type).ToString()));
            // There is no MinValue check here, unlike the date filters of the delete and get
            // methods, so an unset expiration date is sent as the formatted MinValue text and not
            // as NULL.
            sentencia.AgregarParametro(new Parametro(productNotification.ExpirationDate.ToString("yyyyMMdd HH:mm:ss"), true));
            // ToString is called on Data, so Data must not be null. The result goes with the text
            // flag.
            sentencia.AgregarParametro(new Parametro(productNotification.Data.ToString(), true));

            _TorveNia.SQL(sentencia);
        }

        /// <summary>
        /// Adds one notification under productID. It runs as Insert, so the new row's ID is not
        /// read back and the object's ID is left as it was.
        /// </summary>
        public void InsertProductNotification(ProductNotification productNotification, long productID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "InsertProductNotification";
            sentencia.Tipo = SentenciaTipo.Insert;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            // productID comes from the argument and not from the notification object, which has no
            // product field in use here.
            sentencia.AgregarParametro(new Parametro(productID.ToString()));            
            sentencia.AgregarParametro(new Parametro(((int)productNotification.Type).ToString()));
            sentencia.AgregarParametro(new Parametro(productNotification.ExpirationDate.ToString("yyyyMMdd HH:mm:ss"), true));
            sentencia.AgregarParametro(new Parametro(productNotification.Data.ToString(), true));
            
            _TorveNia.SQL(sentencia);
        }

        /// <summary>
        /// A DateTime.MinValue date sends NULL; prvGetProducts passes DateTime.Now here, which
        /// limits the list by the current moment.
        /// </summary>
        public ProductNotification[] GetProductNotifications(long ProductID, DateTime date)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetProductNotifications";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            // Notifications are chosen by product. prvGetProductNotifications then runs one
            // answers query for each notification returned.
            sentencia.AgregarParametro(new Parametro(ProductID.ToString()));

            // Same date rule as DeleteProductNotifications: only an exact DateTime.MinValue sends
            // NULL, and any other date goes as formatted text.
            if (date > DateTime.MinValue)
                sentencia.AgregarParametro(new Parametro(date.ToString("yyyyMMdd HH:mm:ss"), true));
            else
                sentencia.AgregarParametro(new Parametro("null"));

            // Loading n notifications costs n+1 statements: this one, then one answers query for
            // each notification.
            return prvGetProductNotifications(sentencia);
        }

        /// <summary>
        /// Never returns null: when no row matches, it returns a new empty ProductNotification.
        /// </summary>
        public ProductNotification GetProductNotification(long ID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetProductNotification";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(ID.ToString()));

            // This empty array is replaced by the query result on the next assignment.
            ProductNotification[] result = new ProductNotification[0];
            // The fallback result, which keeps whatever values a newly built ProductNotification
            // has.
            ProductNotification productNotification = new ProductNotification();

            result = prvGetProductNotifications(sentencia);

            // If more than one row matches, only the first is returned and the rest are dropped.
            if (result.Length > 0)
                productNotification = result[0];

            return productNotification;
        }

        /// <summary>
        /// Records one interaction for an action type of an AR object; the counting itself happens
        /// in the stored procedure.
        /// </summary>
        public void AddActionInteraction(long arObjectID, ARActionType type)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "AddActionInteraction";
            // Runs as an Update even though it records an interaction; the statement returns
            // nothing that is read here.
            sentencia.Tipo = SentenciaTipo.Update;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(arObjectID.ToString()));
            // The action type goes as its integer value, the same encoding InsertARObjectAction
            // uses for the Type of each action.
            sentencia.AgregarParametro(new Parametro(((int)type).ToString()));

            _TorveNia.SQL(sentencia);
        }

        /// <summary>
        /// Returns the Target column of each row, in the order the query yields them; the array is
        /// empty when the product has no rows.
        /// </summary>
        public string[] GetUsedImageTargets(long productID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetUsedImageTargets";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(productID.ToString()));

            // One row comes back for each image target name the product uses, in the order the
            // statement returns them.
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            // The array is sized from the row count, so every slot is filled by the loop below.
            string[] result = new string[resultado.DataView.Count];

            for (int counter = 0; counter < resultado.DataView.Count; counter++)
            {
                // A NULL Target cell becomes "" through ToString instead of throwing.
                result[counter] = resultado.DataView[counter]["Target"].ToString();
            }

            return result;
        }

        /// <summary>
        /// Returns the MarkerID column of each row, as ints.
        /// </summary>
        public int[] GetUsedFrameMarkerIDs(long productID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetUsedFrameMarkerIDs";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(productID.ToString()));

            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            // Sized from the row count, as in GetUsedImageTargets.
            int[] result = new int[resultado.DataView.Count];

            for (int counter = 0; counter < resultado.DataView.Count; counter++)
            {
                // Each MarkerID cell is converted with ParsearDato<int>, the helper the readers
                // use for numeric columns.
                result[counter] = _TorveNia.ParsearDato<int>(resultado.DataView[counter]["MarkerID"]);
            }

            return result;
        }

        #endregion
                
        #region Markers

        /// <summary>
        /// Deletes one marker by ID. Unlike InsertMarker and UpdateMarker it opens no transaction,
        /// so it joins one only when the caller has opened it on the shared Data instance.
        /// </summary>
        public void DeleteMarker(long markerID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "DeleteMarker";
            sentencia.Tipo = SentenciaTipo.Delete;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(markerID.ToString()));

            _TorveNia.SQL(sentencia);
        }

        #endregion
                
        #region AR Objects

        /// <summary>
        /// Enables or disables one AR object by ID. None of the insert methods send an enabled
        /// value, so this is the only method here that sets one.
        /// </summary>
        public void UpdateARObjectStatus(long ID, bool enabled)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "UpdateARObjectStatus";
            sentencia.Tipo = SentenciaTipo.Update;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(ID.ToString()));
            // Booleans are sent as 1 or 0 through Convert.ToInt32.
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(enabled).ToString()));

            _TorveNia.SQL(sentencia);
        }

        /// <summary>
        /// Deletes a single AR object chosen by its own ID.
        /// </summary>
        public void DeleteARObject(long ID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "DeleteARObject";
            sentencia.Tipo = SentenciaTipo.Delete;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(ID.ToString()));

            _TorveNia.SQL(sentencia);
        }

        /// <summary>
        /// The argument is a marker ID: this removes the AR objects stored under that marker, and
        /// not the marker row itself.
        /// </summary>
        public void DeleteARObjects(long markerID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "DeleteARObjects";
            sentencia.Tipo = SentenciaTipo.Delete;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(markerID.ToString()));

            _TorveNia.SQL(sentencia);
        }

        #endregion

        #region Updates/Inserts

        /// <summary>
        /// Methods for Updating PArent/Marker & Child/ARObject classes
        /// </summary>        

        public void UpdateMarker(Marker marker)
        {
            // Types are matched exactly with GetType(), so a subclass of one of these marker
            // types, or any other Marker, matches no branch and nothing is written.
            if (marker.GetType() == typeof(FrameMarker))
            {
                // Each branch runs its single update in its own transaction and rolls it back
                // before rethrowing on any failure.
                _TorveNia.AbrirTransaccion();
                // The try begins after AbrirTransaccion, so if opening the transaction throws, no
                // rollback is attempted and the exception goes straight to the caller.
                try
                {
                    // The cast cannot fail because the branch matched the exact runtime type. Only
                    // the marker row is updated: no branch of UpdateMarker writes the marker's
                    // ARObjects array.
                    FrameMarker m = (FrameMarker)marker;
                    Sentencia sentencia = new Sentencia();

                    sentencia.Nombre = "UpdateFrameMarker";
                    // Scalar is requested as in the inserts, but no update branch reads the scalar
                    // that comes back.
                    sentencia.Tipo = SentenciaTipo.Scalar;
                    sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
                    // Frame marker order: row ID, then MarkerID. The insert uses ProductID in
                    // place of the row ID.
                    sentencia.AgregarParametro(new Parametro(m.ID.ToString()));
                    sentencia.AgregarParametro(new Parametro(m.MarkerID.ToString()));
                    // If this throws, control jumps to the catch and the commit below is never
                    // reached.
                    _TorveNia.SQL(sentencia);
                    // Reached only when SQL returned without throwing, so a committed update
                    // always ran in full.
                    _TorveNia.CommitTransaccion();
                }
                catch (Exception e)
                {
                    _TorveNia.RollbackTransaccion();
                    // The caught exception goes back to the caller once the rollback has run.
                    throw e;
                }
            }
            else if (marker.GetType() == typeof(ImageTarget))
            {
                _TorveNia.AbrirTransaccion();
                try
                {
                    ImageTarget m = (ImageTarget)marker;

                    Sentencia sentencia = new Sentencia();

                    sentencia.Nombre = "UpdateImageTarget";
                    sentencia.Tipo = SentenciaTipo.Scalar;
                    sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
                    // Image target order: ID, Target, ExtendedTracking, Type, ImageUrl,
                    // WidthInMeters. InsertImageTarget sends the same values in the same order,
                    // with ProductID where the ID goes.
                    sentencia.AgregarParametro(new Parametro(m.ID.ToString()));
                    // Target goes with the text flag but without the null-or-empty check that
                    // ImageUrl gets two values later.
                    sentencia.AgregarParametro(new Parametro(m.Target, true));
                    // ExtendedTracking true becomes 1 and false becomes 0.
                    sentencia.AgregarParametro(new Parametro(Convert.ToInt32(m.ExtendedTracking).ToString()));
                    // Type goes as its enum integer, which prvGetImageTargets turns back with
                    // Enum.Parse.
                    sentencia.AgregarParametro(new Parametro(((int)m.Type).ToString()));
                    // A null or empty ImageUrl is stored as NULL. The reader then leaves ImageUrl
                    // unset instead of building a URL that is only the media base.
                    if (m.ImageUrl != null && m.ImageUrl != "")
                        sentencia.AgregarParametro(new Parametro(m.ImageUrl, true));
                    else
                        sentencia.AgregarParametro(new Parametro("null"));
                    // ToString uses the current culture, so a decimal comma is changed to a dot
                    // before it goes into the SQL text; for example 0,25 becomes 0.25.
                    sentencia.AgregarParametro(new Parametro(m.WidthInMeters.ToString().Replace(",", ".")));

                    _TorveNia.SQL(sentencia);
                    _TorveNia.CommitTransaccion();
                }
                catch (Exception e)
                {
                    _TorveNia.RollbackTransaccion();
                    throw e;
                }
            }
            else if (marker.GetType() == typeof(CylinderTarget))
            {
                _TorveNia.AbrirTransaccion();
                try
                {
                    CylinderTarget m = (CylinderTarget)marker;

                    Sentencia sentencia = new Sentencia();

                    sentencia.Nombre = "UpdateCylinderTarget";
                    sentencia.Tipo = SentenciaTipo.Scalar;
                    sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
                    // Cylinder targets send only ID, Target and ExtendedTracking; they have no
                    // sizes or image of their own.
                    sentencia.AgregarParametro(new Parametro(m.ID.ToString()));
                    sentencia.AgregarParametro(new Parametro(m.Target, true));
                    sentencia.AgregarParametro(new Parametro(Convert.ToInt32(m.ExtendedTracking).ToString()));

                    // A single statement, committed on its own as in the other update branches.
                    _TorveNia.SQL(sentencia);
                    _TorveNia.CommitTransaccion();
                }
                catch (Exception e)
                {
                    _TorveNia.RollbackTransaccion();
                    throw e;
                }
            }
            else if (marker.GetType() == typeof(MultiTarget))
            {
                _TorveNia.AbrirTransaccion();
                try
                {
                    MultiTarget m = (MultiTarget)marker;

                    Sentencia sentencia = new Sentencia();

                    sentencia.Nombre = "UpdateMultiTarget";
                    sentencia.Tipo = SentenciaTipo.Scalar;
                    sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
                    // MultiTarget order: ID, Target, ExtendedTracking, then cube width, height and
                    // length.
                    sentencia.AgregarParametro(new Parametro(m.ID.ToString()));
                    sentencia.AgregarParametro(new Parametro(m.Target, true));
                    sentencia.AgregarParametro(new Parametro(Convert.ToInt32(m.ExtendedTracking).ToString()));
                    // Each cube size has its decimal comma swapped for a dot, so 1,5 under a comma
                    // culture goes out as 1.5 and a whole 2 stays 2.
                    sentencia.AgregarParametro(new Parametro(m.CubeWidth.ToString().Replace(",", ".")));
                    sentencia.AgregarParametro(new Parametro(m.CubeHeight.ToString().Replace(",", ".")));
                    sentencia.AgregarParametro(new Parametro(m.CubeLength.ToString().Replace(",", ".")));                    

                    _TorveNia.SQL(sentencia);
                    _TorveNia.CommitTransaccion();
                }
                catch (Exception e)
                {
                    _TorveNia.RollbackTransaccion();
                    throw e;
                }
            }
            else if (marker.GetType() == typeof(ObjectTarget))
            {
                _TorveNia.AbrirTransaccion();
                try
                {
                    ObjectTarget m = (ObjectTarget)marker;

                    Sentencia sentencia = new Sentencia();

                    sentencia.Nombre = "UpdateObjectTarget";
                    sentencia.Tipo = SentenciaTipo.Scalar;
                    sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
                    sentencia.AgregarParametro(new Parametro(m.ID.ToString()));
                    sentencia.AgregarParametro(new Parametro(m.Target, true));
                    sentencia.AgregarParametro(new Parametro(Convert.ToInt32(m.ExtendedTracking).ToString()));
                    // ObjectTarget sizes go as height, length, width, which differs from the
                    // width, height, length order of MultiTarget. Each list must keep matching its
                    // own statement.
                    sentencia.AgregarParametro(new Parametro(m.Height.ToString().Replace(",", ".")));
                    sentencia.AgregarParametro(new Parametro(m.Length.ToString().Replace(",", ".")));
                    sentencia.AgregarParametro(new Parametro(m.Width.ToString().Replace(",", ".")));

                    // The procedure always takes eleven mask values; without a mask, eleven NULLs
                    // keep the later parameter positions in place.
                    if (m.Mask != null)
                    {
                        // Mask.Url goes as it is, without the empty check other URLs get. The
                        // whole block is replaced by NULLs only when Mask itself is null.
                        sentencia.AgregarParametro(new Parametro(m.Mask.Url, true));
                        // Mask height, length and width come next, then offset X, Y, Z and
                        // rotation X, Y, Z, each with commas swapped for dots.
                        sentencia.AgregarParametro(new Parametro(m.Mask.Height.ToString().Replace(",", ".")));
                        sentencia.AgregarParametro(new Parametro(m.Mask.Length.ToString().Replace(",", ".")));
                        sentencia.AgregarParametro(new Parametro(m.Mask.Width.ToString().Replace(",", ".")));
                        sentencia.AgregarParametro(new Parametro(m.Mask.OffsetX.ToString().Replace(",", ".")));
                        sentencia.AgregarParametro(new Parametro(m.Mask.OffsetY.ToString().Replace(",", ".")));
                        sentencia.AgregarParametro(new Parametro(m.Mask.OffsetZ.ToString().Replace(",", ".")));
                        sentencia.AgregarParametro(new Parametro(m.Mask.RotationX.ToString().Replace(",", ".")));
                        sentencia.AgregarParametro(new Parametro(m.Mask.RotationY.ToString().Replace(",", ".")));
                        sentencia.AgregarParametro(new Parametro(m.Mask.RotationZ.ToString().Replace(",", ".")));
                        // Version is sent without the comma swap, and prvGetObjectTargets reads it
                        // back with ParsearDato<int>.
                        sentencia.AgregarParametro(new Parametro(m.Mask.Version.ToString()));
                    }
                    else
                    {
                        sentencia.AgregarParametro(new Parametro("null"));
                        sentencia.AgregarParametro(new Parametro("null"));
                        sentencia.AgregarParametro(new Parametro("null"));
                        sentencia.AgregarParametro(new Parametro("null"));
                        sentencia.AgregarParametro(new Parametro("null"));
                        sentencia.AgregarParametro(new Parametro("null"));
                        sentencia.AgregarParametro(new Parametro("null"));
                        sentencia.AgregarParametro(new Parametro("null"));
                        sentencia.AgregarParametro(new Parametro("null"));
                        sentencia.AgregarParametro(new Parametro("null"));
                        sentencia.AgregarParametro(new Parametro("null"));
                    }

                    _TorveNia.SQL(sentencia);
                    _TorveNia.CommitTransaccion();
                }
                catch (Exception e)
                {
                    _TorveNia.RollbackTransaccion();
                    throw e;
                }
            }
            else if (marker.GetType() == typeof(GrounPlane))
            {
                _TorveNia.AbrirTransaccion();
                try
                {
                    GrounPlane m = (GrounPlane)marker;
                    Sentencia sentencia = new Sentencia();

                    sentencia.Nombre = "UpdateGroundPlane";
                    sentencia.Tipo = SentenciaTipo.Scalar;
                    sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
                    // Ground plane order: ID, Mode, EnableUIMode, PlaneFinderHeight,
                    // MidAirPositionerDistance, PhotosphereUrl, light estimation, cloud anchor,
                    // plane finding mode, face mode and background renderer.
                    sentencia.AgregarParametro(new Parametro(m.ID.ToString()));
                    // Mode is the only enum passed with the text flag here; the insert sends it
                    // without the flag.
                    sentencia.AgregarParametro(new Parametro(((int)m.Mode).ToString(), true));                    
                    // Flags go as 1 or 0 through Convert.ToInt32.
                    sentencia.AgregarParametro(new Parametro(Convert.ToInt32(m.EnableUIMode).ToString()));                    
                    // Height and distance are sent with a dot separator. The reader parses both
                    // with ParsearDato<float> and no NULL check, so they must always have a value.
                    sentencia.AgregarParametro(new Parametro(m.PlaneFinderHeight.ToString().Replace(",", ".")));
                    sentencia.AgregarParametro(new Parametro(m.MidAirPositionerDistance.ToString().Replace(",", ".")));                    
                    // An empty photosphere URL is stored as NULL, the same as a missing one.
                    if (m.PhotosphereUrl != null && m.PhotosphereUrl != "")
                        sentencia.AgregarParametro(new Parametro(m.PhotosphereUrl, true));
                    else
                        sentencia.AgregarParametro(new Parametro("null"));
                    sentencia.AgregarParametro(new Parametro(Convert.ToInt32(m.EnableLightEstimation).ToString()));
                    sentencia.AgregarParametro(new Parametro(Convert.ToInt32(m.EnableCloudAnchor).ToString()));
                    // Both modes go as enum integers. prvGetGrounPlanes turns them back with
                    // Enum.Parse, and only when the column is non-NULL.
                    sentencia.AgregarParametro(new Parametro(((int)m.PlaneFindingMode).ToString()));
                    sentencia.AgregarParametro(new Parametro(((int)m.AugmentedFaceMode).ToString()));
                    sentencia.AgregarParametro(new Parametro(Convert.ToInt32(m.EnableBackgroundRenderer).ToString()));
                    
                    // One statement per ground plane update; nothing is read back.
                    _TorveNia.SQL(sentencia);
                    _TorveNia.CommitTransaccion();
                }
                catch (Exception e)
                {
                    _TorveNia.RollbackTransaccion();
                    throw e;
                }
            }
            else if (marker.GetType() == typeof(VuMark))
            {
                _TorveNia.AbrirTransaccion();
                try
                {
                    VuMark m = (VuMark)marker;
                    Sentencia sentencia = new Sentencia();

                    sentencia.Nombre = "UpdateVuMark";
                    sentencia.Tipo = SentenciaTipo.Scalar;
                    sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
                    sentencia.AgregarParametro(new Parametro(m.ID.ToString()));
                    // VuMark order: ID, Type as its integer, then Value with the text flag.
                    sentencia.AgregarParametro(new Parametro(((int)m.Type).ToString()));
                    sentencia.AgregarParametro(new Parametro(m.Value, true));

                    _TorveNia.SQL(sentencia);
                    _TorveNia.CommitTransaccion();
                }
                catch (Exception e)
                {
                    _TorveNia.RollbackTransaccion();
                    throw e;
                }
            }
        }

        /// <summary>
        /// Inserts the marker and all of its AR objects in one transaction, so a failure in any
        /// child undoes the marker row as well. Types are matched exactly, as in UpdateMarker, and
        /// any other marker type writes nothing.
        /// </summary>
        public void InsertMarker(Marker marker)
        {
            if (marker.GetType() == typeof(FrameMarker))
            {
                // The transaction opened here is also seen by each child insert, because they copy
                // EstaEnTransaccion into every statement they build.
                _TorveNia.AbrirTransaccion();
                try
                {
                    FrameMarker m = (FrameMarker)marker;
                    Sentencia sentencia = new Sentencia();

                    sentencia.Nombre = "InsertFrameMarker";
                    // Scalar is needed so that the insert can return the new marker ID, which
                    // becomes the parent key below.
                    sentencia.Tipo = SentenciaTipo.Scalar;
                    sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
                    // Inserts send ProductID first, where updates send the marker's own ID. The
                    // remaining frame marker value, MarkerID, matches the update.
                    sentencia.AgregarParametro(new Parametro(m.ProductID.ToString()));
                    sentencia.AgregarParametro(new Parametro(m.MarkerID.ToString()));
                    // The DBRespuesta is kept here because its Scalar carries the new ID.
                    DBRespuesta resultado = _TorveNia.SQL(sentencia);
                    // The insert procedure returns the new marker ID as a scalar; it becomes the
                    // parent key of every AR object below. A non-numeric scalar throws here, and
                    // the transaction is rolled back.
                    long parentID = Int64.Parse(resultado.Scalar);

                    //ARObject
                    if (m.ARObjects != null && m.ARObjects.Length > 0)
                    {
                        // Only these nine exact types are stored; any other ARObject subtype in
                        // the array is skipped without error.
                        foreach (ARObject obj in m.ARObjects)
                        {
                            // Each object goes to the insert method for its exact runtime type,
                            // which receives the new marker ID as its parent key. Objects are
                            // inserted in array order.
                            if (obj.GetType() == typeof(Video))
                                InsertVideo((Video)obj, parentID);
                            else if (obj.GetType() == typeof(ImageSlide))
                                InsertImageSlide((ImageSlide)obj, parentID);
                            else if (obj.GetType() == typeof(Asset3D))
                                InsertAsset3D((Asset3D)obj, parentID);
                            else if (obj.GetType() == typeof(TextToSpeech))
                                InsertTextToSpeech((TextToSpeech)obj, parentID);
                            else if (obj.GetType() == typeof(ContentFeed))
                                InsertContentFeed((ContentFeed)obj, parentID);
                            else if (obj.GetType() == typeof(ContactInfo))
                                InsertContactInfo((ContactInfo)obj, parentID);
                            else if (obj.GetType() == typeof(WebView))
                                InsertWebView((WebView)obj, parentID);
                            else if (obj.GetType() == typeof(Holder))
                                InsertHolder((Holder)obj, parentID);
                            else if (obj.GetType() == typeof(Assistant))
                                InsertAssistant((Assistant)obj, parentID);
                        }
                    }

                    // The commit comes only after every child insert, which is what keeps the
                    // marker and its content all-or-nothing.
                    _TorveNia.CommitTransaccion();
                }
                catch (Exception e)
                {
                    // Undoes the marker row and every child row written so far, because they all
                    // ran under this one transaction.
                    _TorveNia.RollbackTransaccion();
                    throw e;
                }
            }
            else if (marker.GetType() == typeof(ImageTarget))
            {
                // Same pattern as the frame marker branch: marker row, then its AR objects, then a
                // single commit.
                _TorveNia.AbrirTransaccion();
                try
                {
                    ImageTarget m = (ImageTarget)marker;

                    Sentencia sentencia = new Sentencia();

                    sentencia.Nombre = "InsertImageTarget";
                    sentencia.Tipo = SentenciaTipo.Scalar;
                    sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
                    // The positional values match UpdateImageTarget, except that ProductID stands
                    // where the row ID goes.
                    sentencia.AgregarParametro(new Parametro(m.ProductID.ToString()));
                    sentencia.AgregarParametro(new Parametro(m.Target, true));
                    sentencia.AgregarParametro(new Parametro(Convert.ToInt32(m.ExtendedTracking).ToString()));
                    sentencia.AgregarParametro(new Parametro(((int)m.Type).ToString()));                    
                    if (m.ImageUrl != null && m.ImageUrl != "")
                        sentencia.AgregarParametro(new Parametro(m.ImageUrl, true));
                    else
                        sentencia.AgregarParametro(new Parametro("null"));
                    sentencia.AgregarParametro(new Parametro(m.WidthInMeters.ToString().Replace(",", ".")));
                    // The scalar returned here is the new image target's ID.
                    DBRespuesta resultado = _TorveNia.SQL(sentencia);
                    long parentID = Int64.Parse(resultado.Scalar);
                                                            
                    //ARObject
                    if (m.ARObjects != null && m.ARObjects.Length > 0)
                    {
                        // Same exact-type dispatch as in the frame marker branch, each object
                        // getting the image target's new ID.
                        foreach (ARObject obj in m.ARObjects)
                        {
                            if (obj.GetType() == typeof(Video))
                                InsertVideo((Video)obj, parentID);
                            else if (obj.GetType() == typeof(ImageSlide))
                                InsertImageSlide((ImageSlide)obj, parentID);
                            else if (obj.GetType() == typeof(Asset3D))
                                InsertAsset3D((Asset3D)obj, parentID);
                            else if (obj.GetType() == typeof(TextToSpeech))
                                InsertTextToSpeech((TextToSpeech)obj, parentID);
                            else if (obj.GetType() == typeof(ContentFeed))
                                InsertContentFeed((ContentFeed)obj, parentID);
                            else if (obj.GetType() == typeof(ContactInfo))
                                InsertContactInfo((ContactInfo)obj, parentID);
                            else if (obj.GetType() == typeof(WebView))
                                InsertWebView((WebView)obj, parentID);
                            else if (obj.GetType() == typeof(Holder))
                                InsertHolder((Holder)obj, parentID);
                            else if (obj.GetType() == typeof(Assistant))
                                InsertAssistant((Assistant)obj, parentID);
                        }
                    }

                    // Commits the image target together with all its children.
                    _TorveNia.CommitTransaccion();
                }
                catch (Exception e)
                {
                    _TorveNia.RollbackTransaccion();
                    throw e;
                }
            }
            else if (marker.GetType() == typeof(CylinderTarget))
            {
                // Transaction for the cylinder target and its AR objects.
                _TorveNia.AbrirTransaccion();
                try
                {
                    CylinderTarget m = (CylinderTarget)marker;

                    Sentencia sentencia = new Sentencia();

                    sentencia.Nombre = "InsertCylinderTarget";
                    sentencia.Tipo = SentenciaTipo.Scalar;
                    sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
                    // Only ProductID, Target and ExtendedTracking are sent for a cylinder target.
                    sentencia.AgregarParametro(new Parametro(m.ProductID.ToString()));
                    sentencia.AgregarParametro(new Parametro(m.Target, true));
                    sentencia.AgregarParametro(new Parametro(Convert.ToInt32(m.ExtendedTracking).ToString()));                    
                    DBRespuesta resultado = _TorveNia.SQL(sentencia);
                    // Int64.Parse also throws on a null or empty scalar, which sends control to
                    // the rollback below.
                    long parentID = Int64.Parse(resultado.Scalar);

                    //ARObject
                    if (m.ARObjects != null && m.ARObjects.Length > 0)
                    {
                        // Children are stored under the new cylinder target ID.
                        foreach (ARObject obj in m.ARObjects)
                        {
                            if (obj.GetType() == typeof(Video))
                                InsertVideo((Video)obj, parentID);
                            else if (obj.GetType() == typeof(ImageSlide))
                                InsertImageSlide((ImageSlide)obj, parentID);
                            else if (obj.GetType() == typeof(Asset3D))
                                InsertAsset3D((Asset3D)obj, parentID);
                            else if (obj.GetType() == typeof(TextToSpeech))
                                InsertTextToSpeech((TextToSpeech)obj, parentID);
                            else if (obj.GetType() == typeof(ContentFeed))
                                InsertContentFeed((ContentFeed)obj, parentID);
                            else if (obj.GetType() == typeof(ContactInfo))
                                InsertContactInfo((ContactInfo)obj, parentID);
                            else if (obj.GetType() == typeof(WebView))
                                InsertWebView((WebView)obj, parentID);
                            else if (obj.GetType() == typeof(Holder))
                                InsertHolder((Holder)obj, parentID);
                            else if (obj.GetType() == typeof(Assistant))
                                InsertAssistant((Assistant)obj, parentID);
                        }
                    }

                    // Commits the cylinder target with its children.
                    _TorveNia.CommitTransaccion();
                }
                catch (Exception e)
                {
                    _TorveNia.RollbackTransaccion();
                    throw e;
                }
            }
            else if (marker.GetType() == typeof(MultiTarget))
            {
                // Transaction for the multi target and its AR objects.
                _TorveNia.AbrirTransaccion();
                try
                {
                    MultiTarget m = (MultiTarget)marker;

                    Sentencia sentencia = new Sentencia();

                    sentencia.Nombre = "InsertMultiTarget";
                    sentencia.Tipo = SentenciaTipo.Scalar;
                    sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
                    // Insert order: ProductID, Target, ExtendedTracking, then the three cube sizes
                    // in width, height, length order as in the update.
                    sentencia.AgregarParametro(new Parametro(m.ProductID.ToString()));
                    sentencia.AgregarParametro(new Parametro(m.Target, true));
                    sentencia.AgregarParametro(new Parametro(Convert.ToInt32(m.ExtendedTracking).ToString()));
                    sentencia.AgregarParametro(new Parametro(m.CubeWidth.ToString().Replace(",", ".")));
                    sentencia.AgregarParametro(new Parametro(m.CubeHeight.ToString().Replace(",", ".")));
                    sentencia.AgregarParametro(new Parametro(m.CubeLength.ToString().Replace(",", ".")));
                    DBRespuesta resultado = _TorveNia.SQL(sentencia);
                    // New multi target ID, used as the parent key below.
                    long parentID = Int64.Parse(resultado.Scalar);

                    //ARObject
                    if (m.ARObjects != null && m.ARObjects.Length > 0)
                    {
                        // Same child dispatch as the other branches.
                        foreach (ARObject obj in m.ARObjects)
                        {
                            if (obj.GetType() == typeof(Video))
                                InsertVideo((Video)obj, parentID);
                            else if (obj.GetType() == typeof(ImageSlide))
                                InsertImageSlide((ImageSlide)obj, parentID);
                            else if (obj.GetType() == typeof(Asset3D))
                                InsertAsset3D((Asset3D)obj, parentID);
                            else if (obj.GetType() == typeof(TextToSpeech))
                                InsertTextToSpeech((TextToSpeech)obj, parentID);
                            else if (obj.GetType() == typeof(ContentFeed))
                                InsertContentFeed((ContentFeed)obj, parentID);
                            else if (obj.GetType() == typeof(ContactInfo))
                                InsertContactInfo((ContactInfo)obj, parentID);
                            else if (obj.GetType() == typeof(WebView))
                                InsertWebView((WebView)obj, parentID);
                            else if (obj.GetType() == typeof(Holder))
                                InsertHolder((Holder)obj, parentID);
                            else if (obj.GetType() == typeof(Assistant))
                                InsertAssistant((Assistant)obj, parentID);
                        }
                    }

                    // Commits the multi target with its children.
                    _TorveNia.CommitTransaccion();
                }
                catch (Exception e)
                {
                    _TorveNia.RollbackTransaccion();
                    throw e;
                }
            }
            else if (marker.GetType() == typeof(ObjectTarget))
            {
                // Transaction for the object target and its AR objects.
                _TorveNia.AbrirTransaccion();
                try
                {
                    ObjectTarget m = (ObjectTarget)marker;

                    Sentencia sentencia = new Sentencia();

                    sentencia.Nombre = "InsertObjectTarget";
                    sentencia.Tipo = SentenciaTipo.Scalar;
                    sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
                    // ProductID first, then the same order as UpdateObjectTarget, including
                    // height, length, width for the sizes.
                    sentencia.AgregarParametro(new Parametro(m.ProductID.ToString()));
                    sentencia.AgregarParametro(new Parametro(m.Target, true));
                    sentencia.AgregarParametro(new Parametro(Convert.ToInt32(m.ExtendedTracking).ToString()));
                    sentencia.AgregarParametro(new Parametro(m.Height.ToString().Replace(",", ".")));
                    sentencia.AgregarParametro(new Parametro(m.Length.ToString().Replace(",", ".")));
                    sentencia.AgregarParametro(new Parametro(m.Width.ToString().Replace(",", ".")));
                    // The eleven mask values, or eleven NULLs, fill the same positions as in the
                    // update.
                    if (m.Mask != null)
                    {
                        sentencia.AgregarParametro(new Parametro(m.Mask.Url, true));
                        sentencia.AgregarParametro(new Parametro(m.Mask.Height.ToString().Replace(",", ".")));
                        sentencia.AgregarParametro(new Parametro(m.Mask.Length.ToString().Replace(",", ".")));
                        sentencia.AgregarParametro(new Parametro(m.Mask.Width.ToString().Replace(",", ".")));
                        sentencia.AgregarParametro(new Parametro(m.Mask.OffsetX.ToString().Replace(",", ".")));
                        sentencia.AgregarParametro(new Parametro(m.Mask.OffsetY.ToString().Replace(",", ".")));
                        sentencia.AgregarParametro(new Parametro(m.Mask.OffsetZ.ToString().Replace(",", ".")));
                        sentencia.AgregarParametro(new Parametro(m.Mask.RotationX.ToString().Replace(",", ".")));
                        sentencia.AgregarParametro(new Parametro(m.Mask.RotationY.ToString().Replace(",", ".")));
                        sentencia.AgregarParametro(new Parametro(m.Mask.RotationZ.ToString().Replace(",", ".")));
                        sentencia.AgregarParametro(new Parametro(m.Mask.Version.ToString()));
                    }
                    else
                    {
                        sentencia.AgregarParametro(new Parametro("null"));
                        sentencia.AgregarParametro(new Parametro("null"));
                        sentencia.AgregarParametro(new Parametro("null"));
                        sentencia.AgregarParametro(new Parametro("null"));
                        sentencia.AgregarParametro(new Parametro("null"));
                        sentencia.AgregarParametro(new Parametro("null"));
                        sentencia.AgregarParametro(new Parametro("null"));
                        sentencia.AgregarParametro(new Parametro("null"));
                        sentencia.AgregarParametro(new Parametro("null"));
                        sentencia.AgregarParametro(new Parametro("null"));
                        sentencia.AgregarParametro(new Parametro("null"));
                    }
                    // The new object target's ID comes back as the scalar, as for the other marker
                    // types.
                    DBRespuesta resultado = _TorveNia.SQL(sentencia);
                    // New object target ID, used as the parent key below.
                    long parentID = Int64.Parse(resultado.Scalar);

                    //ARObject
                    if (m.ARObjects != null && m.ARObjects.Length > 0)
                    {
                        // Same child dispatch as the other branches.
                        foreach (ARObject obj in m.ARObjects)
                        {
                            if (obj.GetType() == typeof(Video))
                                InsertVideo((Video)obj, parentID);
                            else if (obj.GetType() == typeof(ImageSlide))
                                InsertImageSlide((ImageSlide)obj, parentID);
                            else if (obj.GetType() == typeof(Asset3D))
                                InsertAsset3D((Asset3D)obj, parentID);
                            else if (obj.GetType() == typeof(TextToSpeech))
                                InsertTextToSpeech((TextToSpeech)obj, parentID);
                            else if (obj.GetType() == typeof(ContentFeed))
                                InsertContentFeed((ContentFeed)obj, parentID);
                            else if (obj.GetType() == typeof(ContactInfo))
                                InsertContactInfo((ContactInfo)obj, parentID);
                            else if (obj.GetType() == typeof(WebView))
                                InsertWebView((WebView)obj, parentID);
                            else if (obj.GetType() == typeof(Holder))
                                InsertHolder((Holder)obj, parentID);
                            else if (obj.GetType() == typeof(Assistant))
                                InsertAssistant((Assistant)obj, parentID);
                        }
                    }

                    // Commits the object target, its mask values and its children together.
                    _TorveNia.CommitTransaccion();
                }
                catch (Exception e)
                {
                    _TorveNia.RollbackTransaccion();
                    throw e;
                }
            }
            else if (marker.GetType() == typeof(GrounPlane))
            {
                // Transaction for the ground plane and its AR objects.
                _TorveNia.AbrirTransaccion();
                try
                {
                    GrounPlane m = (GrounPlane)marker;
                    Sentencia sentencia = new Sentencia();

                    sentencia.Nombre = "InsertGroundPlane";
                    sentencia.Tipo = SentenciaTipo.Scalar;
                    sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
                    // ProductID first; the other values follow the same order as
                    // UpdateGroundPlane.
                    sentencia.AgregarParametro(new Parametro(m.ProductID.ToString()));
                    sentencia.AgregarParametro(new Parametro(((int)m.Mode).ToString()));
                    sentencia.AgregarParametro(new Parametro(Convert.ToInt32(m.EnableUIMode).ToString()));
                    sentencia.AgregarParametro(new Parametro(m.PlaneFinderHeight.ToString().Replace(",", ".")));
                    sentencia.AgregarParametro(new Parametro(m.MidAirPositionerDistance.ToString().Replace(",", ".")));
                    // A null or empty photosphere URL is stored as NULL, as in the update.
                    if (m.PhotosphereUrl != null && m.PhotosphereUrl != "")
                        sentencia.AgregarParametro(new Parametro(m.PhotosphereUrl, true));
                    else
                        sentencia.AgregarParametro(new Parametro("null"));
                    sentencia.AgregarParametro(new Parametro(Convert.ToInt32(m.EnableLightEstimation).ToString()));
                    sentencia.AgregarParametro(new Parametro(Convert.ToInt32(m.EnableCloudAnchor).ToString()));
                    sentencia.AgregarParametro(new Parametro(((int)m.PlaneFindingMode).ToString()));
                    sentencia.AgregarParametro(new Parametro(((int)m.AugmentedFaceMode).ToString()));
                    sentencia.AgregarParametro(new Parametro(Convert.ToInt32(m.EnableBackgroundRenderer).ToString()));
                    // Runs the ground plane insert; its scalar is the new ID.
                    DBRespuesta resultado = _TorveNia.SQL(sentencia);
                    long parentID = Int64.Parse(resultado.Scalar);

                    //ARObject
                    if (m.ARObjects != null && m.ARObjects.Length > 0)
                    {
                        // Same child dispatch as the other branches.
                        foreach (ARObject obj in m.ARObjects)
                        {
                            if (obj.GetType() == typeof(Video))
                                InsertVideo((Video)obj, parentID);
                            else if (obj.GetType() == typeof(ImageSlide))
                                InsertImageSlide((ImageSlide)obj, parentID);
                            else if (obj.GetType() == typeof(Asset3D))
                                InsertAsset3D((Asset3D)obj, parentID);
                            else if (obj.GetType() == typeof(TextToSpeech))
                                InsertTextToSpeech((TextToSpeech)obj, parentID);
                            else if (obj.GetType() == typeof(ContentFeed))
                                InsertContentFeed((ContentFeed)obj, parentID);
                            else if (obj.GetType() == typeof(ContactInfo))
                                InsertContactInfo((ContactInfo)obj, parentID);
                            else if (obj.GetType() == typeof(WebView))
                                InsertWebView((WebView)obj, parentID);
                            else if (obj.GetType() == typeof(Holder))
                                InsertHolder((Holder)obj, parentID);
                            else if (obj.GetType() == typeof(Assistant))
                                InsertAssistant((Assistant)obj, parentID);
                        }
                    }

                    // Commits the ground plane with its children.
                    _TorveNia.CommitTransaccion();
                }
                catch (Exception e)
                {
                    _TorveNia.RollbackTransaccion();
                    throw e;
                }
            }
            else if (marker.GetType() == typeof(VuMark))
            {
                // Transaction for the VuMark and its AR objects.
                _TorveNia.AbrirTransaccion();
                try
                {
                    VuMark m = (VuMark)marker;
                    Sentencia sentencia = new Sentencia();

                    sentencia.Nombre = "InsertVuMark";
                    sentencia.Tipo = SentenciaTipo.Scalar;
                    sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
                    // ProductID, then Type as its integer and Value as text.
                    sentencia.AgregarParametro(new Parametro(m.ProductID.ToString()));
                    sentencia.AgregarParametro(new Parametro(((int)m.Type).ToString()));
                    sentencia.AgregarParametro(new Parametro(m.Value, true));
                    DBRespuesta resultado = _TorveNia.SQL(sentencia);
                    // New VuMark ID, used as the parent key below.
                    long parentID = Int64.Parse(resultado.Scalar);

                    //ARObject
                    if (m.ARObjects != null && m.ARObjects.Length > 0)
                    {
                        // Same child dispatch as the other branches.
                        foreach (ARObject obj in m.ARObjects)
                        {
                            if (obj.GetType() == typeof(Video))
                                InsertVideo((Video)obj, parentID);
                            else if (obj.GetType() == typeof(ImageSlide))
                                InsertImageSlide((ImageSlide)obj, parentID);
                            else if (obj.GetType() == typeof(Asset3D))
                                InsertAsset3D((Asset3D)obj, parentID);
                            else if (obj.GetType() == typeof(TextToSpeech))
                                InsertTextToSpeech((TextToSpeech)obj, parentID);
                            else if (obj.GetType() == typeof(ContentFeed))
                                InsertContentFeed((ContentFeed)obj, parentID);
                            else if (obj.GetType() == typeof(ContactInfo))
                                InsertContactInfo((ContactInfo)obj, parentID);
                            else if (obj.GetType() == typeof(WebView))
                                InsertWebView((WebView)obj, parentID);
                            else if (obj.GetType() == typeof(Holder))
                                InsertHolder((Holder)obj, parentID);
                            else if (obj.GetType() == typeof(Assistant))
                                InsertAssistant((Assistant)obj, parentID);
                        }
                    }

                    // Commits the VuMark with its children.
                    _TorveNia.CommitTransaccion();
                }
                catch (Exception e)
                {
                    _TorveNia.RollbackTransaccion();
                    // The failure reaches the caller once the whole VuMark insert has been undone.
                    throw e;
                }
            }
        }

        /// <summary>
        /// Writes one video under the given marker, then its items and actions under the new video
        /// ID. It opens no transaction itself; called from InsertMarker, it runs inside the
        /// marker's transaction.
        /// </summary>
        public void InsertVideo(Video video, long markerID)
        {                        
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "InsertVideo";
            // Scalar lets the statement return the new video's ID, which is read after the insert.
            sentencia.Tipo = SentenciaTipo.Scalar;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            // The marker ID is the first value, and the video fields follow in the fixed order the
            // InsertVideo statement expects. Adding a value anywhere moves every later position.
            sentencia.AgregarParametro(new Parametro(markerID.ToString()));
            sentencia.AgregarParametro(new Parametro(video.Url, true));
            sentencia.AgregarParametro(new Parametro(video.KeyframeUrl, true));
            // KeepAspectRatio goes as 1 or 0.
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(video.KeepAspectRatio).ToString()));
            // Size, offset and rotation follow, each with its decimal comma changed to a dot.
            sentencia.AgregarParametro(new Parametro(video.Width.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(video.Height.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(video.OffsetX.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(video.OffsetY.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(video.OffsetZ.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(video.RotationX.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(video.RotationY.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(video.RotationZ.ToString().Replace(",", ".")));
            // Surface and Immersive go as enum integers, and prvGetARObjects reads them back with
            // Enum.Parse.
            sentencia.AgregarParametro(new Parametro(((int)video.Surface).ToString()));
            sentencia.AgregarParametro(new Parametro(((int)video.Immersive).ToString()));
            // ProjectedShadow goes as 1 or 0.
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(video.ProjectedShadow).ToString()));
            // The ChromaKey flag itself is always sent, ahead of the three values it controls.
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(video.ChromaKey).ToString()));
            // The procedure always takes three chroma values; they are NULL when chroma key is
            // off, so a colour set while ChromaKey is false is not stored.
            if (video.ChromaKey)
            {
                // The colour is text. Threshold and smoothing go as dot-decimal numbers, which
                // prvGetVideos reads back with float.Parse.
                sentencia.AgregarParametro(new Parametro(video.ChromaKeyColor, true));
                sentencia.AgregarParametro(new Parametro(video.ChromaKeyThreshold.ToString().Replace(",", ".")));
                sentencia.AgregarParametro(new Parametro(video.ChromaKeySmoothing.ToString().Replace(",", ".")));
            }
            else
            {
                sentencia.AgregarParametro(new Parametro("null"));
                sentencia.AgregarParametro(new Parametro("null"));
                sentencia.AgregarParametro(new Parametro("null"));
            }
            // AutoPlay and HidePlayIcon go as 1 or 0.
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(video.AutoPlay).ToString()));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(video.HidePlayIcon).ToString()));
            // Name and Data are stored as NULL when null or empty, so reading the video back never
            // gives an empty Name or Data from these columns.
            if (video.Name != null && video.Name != "")
                sentencia.AgregarParametro(new Parametro(video.Name, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            if (video.Data != null && video.Data != "")
                sentencia.AgregarParametro(new Parametro(video.Data, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            // ActionsShowDistance is sent without the comma swap; prvGetARObjects reads it as an
            // int.
            sentencia.AgregarParametro(new Parametro(video.ActionsShowDistance.ToString()));
            // MarkerlessTracking, MarkerlessTrackingUpdate and CropProjectedShadow go as 1 or 0 in
            // this order.
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(video.MarkerlessTracking).ToString()));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(video.MarkerlessTrackingUpdate).ToString()));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(video.CropProjectedShadow).ToString()));            
            // ActivateOnFirstTracking goes as 1 or 0.
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(video.ActivateOnFirstTracking).ToString()));
            // LocalPath is stored as NULL when null or empty.
            if (video.LocalPath != null && video.LocalPath != "")
                sentencia.AgregarParametro(new Parametro(video.LocalPath, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            // PlaneManagerMode goes as its enum integer.
            sentencia.AgregarParametro(new Parametro(((int)video.PlaneManagerMode).ToString()));

            // Triggers are packed into one text value: five fields joined by ';', entries joined
            // by '|'. For example two triggers give "120;1;Obj;Play;x|300;0;Obj;Stop;y".
            // prvGetVideos keeps only entries that split into exactly five fields, so a Target,
            // Message or Parameter holding ';' or '|' is lost on reading.
            if (video.Triggers != null && video.Triggers.Length > 0)
            {
                // The packed text is built by concatenation, one entry per trigger.
                string s = "";
                // The '|' is added after every entry except the last, so three triggers give
                // exactly two separators.
                for (int i = 0; i < video.Triggers.Length; i++)
                {
                    // Position is written with ToString. The reader keeps it only when
                    // int.TryParse accepts it; otherwise Position stays at its default.
                    s += video.Triggers[i].Position.ToString() + ";";                    
                    // Sync is written as its integer value; the reader casts it back with
                    // int.Parse, which throws on a non-number.
                    s += (int)video.Triggers[i].Sync + ";"; 
                    s += video.Triggers[i].Target + ";";
                    s += video.Triggers[i].Message + ";";
                    s += video.Triggers[i].Parameter;                    
                    if (i < video.Triggers.Length - 1)
                        s += "|";
                }
                // The whole trigger list goes as one text value with the text flag.
                sentencia.AgregarParametro(new Parametro(s, true));
            }
            else
                sentencia.AgregarParametro(new Parametro("null"));

            // MusicUrl is stored as NULL when null or empty. When reading, prvGetVideos always
            // puts the media base in front of it.
            if (video.MusicUrl != null && video.MusicUrl != "")
                sentencia.AgregarParametro(new Parametro(video.MusicUrl, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            // MusicVolume goes with a dot separator.
            sentencia.AgregarParametro(new Parametro(video.MusicVolume.ToString().Replace(",", ".")));

            // Runs the video insert. If it throws, no items or actions are written, and inside
            // InsertMarker the marker transaction is rolled back.
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            // The scalar is the new video's ID; items and actions are linked to it, not to the
            // marker.
            long parentID = Int64.Parse(resultado.Scalar);

            //Video Items (if any)
            foreach (VideoItem item in video.Items)
            {
                // video.Items is enumerated without a null check, so it must be an array, possibly
                // empty. Each item is its own Insert statement, and its ID is not read back.
                Sentencia sentenciaItem = new Sentencia();

                sentenciaItem.Nombre = "InsertVideoItem";
                sentenciaItem.Tipo = SentenciaTipo.Insert;
                sentenciaItem.EsTransaccion = _TorveNia.EstaEnTransaccion;
                // The parent is the new video's ID from the scalar above, not the marker ID.
                sentenciaItem.AgregarParametro(new Parametro(parentID.ToString()));                
                // Url goes as it is. LocalPath, Title and Description are stored as NULL when null
                // or empty.
                sentenciaItem.AgregarParametro(new Parametro(item.Url, true));
                if (item.LocalPath != null && item.LocalPath != "")
                    sentenciaItem.AgregarParametro(new Parametro(item.LocalPath, true));
                else
                    sentenciaItem.AgregarParametro(new Parametro("null"));
                if (item.Title != null && item.Title != "")
                    sentenciaItem.AgregarParametro(new Parametro(item.Title, true));
                else
                    sentenciaItem.AgregarParametro(new Parametro("null"));
                if (item.Description != null && item.Description != "")
                    sentenciaItem.AgregarParametro(new Parametro(item.Description, true));
                else
                    sentenciaItem.AgregarParametro(new Parametro("null"));

                // References use the same packing as triggers: ItemIndexToGo;Title;RotX;RotY;RotZ,
                // entries joined by '|'. Rotations are cast to int, so 12.7 is stored as 12.
                if (item.References != null && item.References.Length > 0)
                {
                    // The reference text is built the same way as the trigger text above.
                    string s = "";
                    for (int i = 0; i < item.References.Length; i++)
                    {
                        s += item.References[i].ItemIndexToGo + ";";
                        s += item.References[i].Title + ";";
                        // The (int) cast truncates toward zero, so -12.7 is written as -12.
                        s += (int)item.References[i].RotationX + ";";
                        s += (int)item.References[i].RotationY + ";";
                        s += (int)item.References[i].RotationZ;
                        if (i < item.References.Length - 1)
                            s += "|";
                    }
                    // The packed references go as one text value.
                    sentenciaItem.AgregarParametro(new Parametro(s, true));
                }
                else
                    sentenciaItem.AgregarParametro(new Parametro("null"));

                // Items run one at a time, so a failure stops the loop and the later items are not
                // written.
                _TorveNia.SQL(sentenciaItem);
            }

            // Actions are inserted last because they need the video ID returned above.
            InsertARObjectAction(video.Actions, parentID);
        }

        /// <summary>
        /// Writes a holder under the marker, then its actions under the new holder ID. Holders have
        /// no items.
        /// </summary>
        public void InsertHolder(Holder holder, long markerID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "InsertHolder";
            sentencia.Tipo = SentenciaTipo.Scalar;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(markerID.ToString()));
            // Holder order: width, height, offset X, Y, Z, rotation X, Y, Z, Surface, Name, Data,
            // ActionsShowDistance and the two tracking flags. No Immersive, shadow or
            // PlaneManagerMode value is sent for holders.
            sentencia.AgregarParametro(new Parametro(holder.Width.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(holder.Height.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(holder.OffsetX.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(holder.OffsetY.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(holder.OffsetZ.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(holder.RotationX.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(holder.RotationY.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(holder.RotationZ.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(((int)holder.Surface).ToString()));
            if (holder.Name != null && holder.Name != "")
                sentencia.AgregarParametro(new Parametro(holder.Name, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            if (holder.Data != null && holder.Data != "")
                sentencia.AgregarParametro(new Parametro(holder.Data, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            sentencia.AgregarParametro(new Parametro(holder.ActionsShowDistance.ToString()));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(holder.MarkerlessTracking).ToString()));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(holder.MarkerlessTrackingUpdate).ToString()));
            // The scalar is the new holder's ID.
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            long parentID = Int64.Parse(resultado.Scalar);

            // Actions are stored under the holder's own ID, not the marker's.
            InsertARObjectAction(holder.Actions, parentID);
        }

        /// <summary>
        /// Inserts one row per action under the given AR object. Target is stored as NULL when null
        /// or empty.
        /// </summary>
        private void InsertARObjectAction(ARAction[] actions, long arObjectID)
        {
            // The array is enumerated directly, so every caller must pass an actions array.
            foreach (ARAction act in actions)
            {
                // One Insert statement per action, with no ID read back.
                Sentencia sentenciaItem = new Sentencia();

                sentenciaItem.Nombre = "InsertAction";
                sentenciaItem.Tipo = SentenciaTipo.Insert;
                sentenciaItem.EsTransaccion = _TorveNia.EstaEnTransaccion;

                // The AR object ID is the first value, followed by Type, Interactions and Target.
                sentenciaItem.AgregarParametro(new Parametro(arObjectID.ToString()));
                // Type goes as its enum integer, which prvGetARObjectActions turns back with
                // Enum.Parse.
                sentenciaItem.AgregarParametro(new Parametro(((int)act.Type).ToString()));
                // Interactions is written as the object holds it, through ToString.
                sentenciaItem.AgregarParametro(new Parametro(act.Interactions.ToString()));

                if (act.Target != null && act.Target != "")
				{
                	sentenciaItem.AgregarParametro(new Parametro(act.Target, true));
				}
				else
				{
					sentenciaItem.AgregarParametro(new Parametro("null"));
				}

                // Each action is written before the next is built, so a failure leaves the later
                // actions unwritten.
                _TorveNia.SQL(sentenciaItem);
            }
        }        

        /// <summary>
        /// Writes an image slide, then its items, then its actions, all under the new slide ID.
        /// </summary>
        public void InsertImageSlide(ImageSlide slide, long markerID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "InsertImageSlide";
            sentencia.Tipo = SentenciaTipo.Scalar;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(markerID.ToString()));
            // The marker ID comes first, then size, offset and rotation with dot separators.
            sentencia.AgregarParametro(new Parametro(slide.Width.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(slide.Height.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(slide.OffsetX.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(slide.OffsetY.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(slide.OffsetZ.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(slide.RotationX.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(slide.RotationY.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(slide.RotationZ.ToString().Replace(",", ".")));
            // Surface goes as its enum integer.
            sentencia.AgregarParametro(new Parametro(((int)slide.Surface).ToString()));
            // LinkUrl is stored as NULL when null or empty.
            if (slide.LinkUrl != null && slide.LinkUrl != "")            
                sentencia.AgregarParametro(new Parametro(slide.LinkUrl, true));            
            else
                sentencia.AgregarParametro(new Parametro("null"));            
            // Here Immersive comes after LinkUrl, while InsertVideo sends it right after Surface.
            // Each list follows its own statement.
            sentencia.AgregarParametro(new Parametro(((int)slide.Immersive).ToString()));
            // ProjectedShadow goes as 1 or 0.
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(slide.ProjectedShadow).ToString()));
            if (slide.Name != null && slide.Name != "")
                sentencia.AgregarParametro(new Parametro(slide.Name, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            if (slide.Data != null && slide.Data != "")
                sentencia.AgregarParametro(new Parametro(slide.Data, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            // ActionsShowDistance without the comma swap, then the two tracking flags.
            sentencia.AgregarParametro(new Parametro(slide.ActionsShowDistance.ToString()));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(slide.MarkerlessTracking).ToString()));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(slide.MarkerlessTrackingUpdate).ToString()));
            // CropProjectedShadow and ActivateOnFirstTracking go as 1 or 0.
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(slide.CropProjectedShadow).ToString()));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(slide.ActivateOnFirstTracking).ToString()));
            sentencia.AgregarParametro(new Parametro(((int)slide.PlaneManagerMode).ToString()));
            // Time goes through ToString with no comma swap, and prvGetImageSlides casts the
            // column straight to int.
            sentencia.AgregarParametro(new Parametro(slide.Time.ToString()));
            // Transition goes as its enum integer.
            sentencia.AgregarParametro(new Parametro(((int)slide.Transition).ToString()));
            if (slide.MusicUrl != null && slide.MusicUrl != "")
                sentencia.AgregarParametro(new Parametro(slide.MusicUrl, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            // MusicVolume goes with a dot separator, after the MusicUrl value.
            sentencia.AgregarParametro(new Parametro(slide.MusicVolume.ToString().Replace(",", ".")));

            // Runs the slide insert; its scalar is the new slide ID.
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            // The new slide's ID links the items and actions below.
            long parentID = Int64.Parse(resultado.Scalar);

            //Image Slide Items (if any)
			foreach(ImageSlideItem item in slide.Items)
			{
				// slide.Items is enumerated without a null check, so it must be an array, possibly
				// empty.
				Sentencia sentenciaItem = new Sentencia();
                
                sentenciaItem.Nombre = "InsertImageSlideItem";
                sentenciaItem.Tipo = SentenciaTipo.Insert;
                sentenciaItem.EsTransaccion = _TorveNia.EstaEnTransaccion;
                sentenciaItem.AgregarParametro(new Parametro(parentID.ToString()));                
                // ImageUrl and Title go as they are. LinkUrl and Description below are stored as
                // NULL when null or empty.
                sentenciaItem.AgregarParametro(new Parametro(item.ImageUrl, true));                
                sentenciaItem.AgregarParametro(new Parametro(item.Title, true));
				if ( item.LinkUrl != null && item.LinkUrl != "" )
					sentenciaItem.AgregarParametro(new Parametro(item.LinkUrl, true));
				else
					sentenciaItem.AgregarParametro(new Parametro("null"));
				if ( item.Description != null && item.Description != "" )
					sentenciaItem.AgregarParametro(new Parametro(item.Description, true));
				else
					sentenciaItem.AgregarParametro(new Parametro("null"));

                // Same five-field reference packing as for video items; see InsertVideo.
                if (item.References != null && item.References.Length > 0)
                {
                    string s = "";
                    for (int i = 0; i < item.References.Length; i++)
                    {
                        s += item.References[i].ItemIndexToGo + ";";
                        s += item.References[i].Title + ";";
                        s += (int)item.References[i].RotationX + ";";
                        s += (int)item.References[i].RotationY + ";";
                        s += (int)item.References[i].RotationZ;
                        if (i < item.References.Length - 1)
                            s += "|";
                    }
                    sentenciaItem.AgregarParametro(new Parametro(s, true));
                }
                else
                    sentenciaItem.AgregarParametro(new Parametro("null"));

                // One Insert per slide item; item IDs are not read back.
                _TorveNia.SQL(sentenciaItem);
			}			

            // Actions are stored under the slide ID after all of its items.
            InsertARObjectAction(slide.Actions, parentID);
        }

        /// <summary>
        /// Writes a 3D asset and its actions under the new asset ID. Assets have no items.
        /// </summary>
        public void InsertAsset3D(Asset3D asset3D, long markerID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "InsertAsset3D";
            sentencia.Tipo = SentenciaTipo.Scalar;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            
            sentencia.AgregarParametro(new Parametro(markerID.ToString()));
            // Url and AssetName go as they are, with no null-or-empty check.
            sentencia.AgregarParametro(new Parametro(asset3D.Url, true));
            // Width is the only size sent for a 3D asset; Height comes from the common columns
            // when reading.
            sentencia.AgregarParametro(new Parametro(asset3D.Width.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(asset3D.AssetName, true));            
            // Version goes as plain ToString and is read back with ParsearDato<int>.
            sentencia.AgregarParametro(new Parametro(asset3D.Version.ToString()));
            sentencia.AgregarParametro(new Parametro(asset3D.OffsetX.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(asset3D.OffsetY.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(asset3D.OffsetZ.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(asset3D.RotationX.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(asset3D.RotationY.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(asset3D.RotationZ.ToString().Replace(",", ".")));
            // Immersive is sent ahead of the immersion block that depends on it.
            sentencia.AgregarParametro(new Parametro(((int)asset3D.Immersive).ToString()));

            // The eleven immersion values are sent only for Im360; for any other mode, eleven
            // NULLs keep the later parameter positions in place.
            if (asset3D.Immersive == ImmersiveType.Im360)
            {
				// Block order: camera position X, Y, Z, photosphere URL, asset scale, camera
				// speed, camera bob flag, sphere scale, then asset position X, Y, Z.
				sentencia.AgregarParametro(new Parametro(asset3D.ImmersionCameraPositionX.ToString().Replace(",", ".")));
				sentencia.AgregarParametro(new Parametro(asset3D.ImmersionCameraPositionY.ToString().Replace(",", ".")));
				sentencia.AgregarParametro(new Parametro(asset3D.ImmersionCameraPositionZ.ToString().Replace(",", ".")));
				// An empty photosphere URL still takes its slot, as NULL, so the block always
				// keeps its length.
				if (asset3D.ImmersionPhotoSphereUrl != null && asset3D.ImmersionPhotoSphereUrl != "")
					sentencia.AgregarParametro(new Parametro(asset3D.ImmersionPhotoSphereUrl, true));
				else
					sentencia.AgregarParametro(new Parametro("null"));
				sentencia.AgregarParametro(new Parametro(asset3D.ImmersionAssetScale.ToString().Replace(",", ".")));				
				sentencia.AgregarParametro(new Parametro(asset3D.ImmersionCameraSpeed.ToString().Replace(",", ".")));
				// The camera bob flag goes as 1 or 0.
				sentencia.AgregarParametro(new Parametro(Convert.ToInt32(asset3D.ImmersionCameraBob).ToString()));
				sentencia.AgregarParametro(new Parametro(asset3D.ImmersionSphereScale.ToString().Replace(",", ".")));
				sentencia.AgregarParametro(new Parametro(asset3D.ImmersionAssetPositionX.ToString().Replace(",", ".")));
				sentencia.AgregarParametro(new Parametro(asset3D.ImmersionAssetPositionY.ToString().Replace(",", ".")));
				sentencia.AgregarParametro(new Parametro(asset3D.ImmersionAssetPositionZ.ToString().Replace(",", ".")));
			}
			else
			{
				sentencia.AgregarParametro(new Parametro("null"));
				sentencia.AgregarParametro(new Parametro("null"));
				sentencia.AgregarParametro(new Parametro("null"));
				sentencia.AgregarParametro(new Parametro("null"));
				sentencia.AgregarParametro(new Parametro("null"));
				sentencia.AgregarParametro(new Parametro("null"));
				sentencia.AgregarParametro(new Parametro("null"));
				sentencia.AgregarParametro(new Parametro("null"));
				sentencia.AgregarParametro(new Parametro("null"));
				sentencia.AgregarParametro(new Parametro("null"));
				sentencia.AgregarParametro(new Parametro("null"));
			}
            
            // After the block come ProjectedShadow, ActivateOnFirstTracking, Name,
            // LoadingPosition, Data, ActionsShowDistance, the tracking flags, CropProjectedShadow
            // and PlaneManagerMode, in that order.
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(asset3D.ProjectedShadow).ToString()));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(asset3D.ActivateOnFirstTracking).ToString()));
            if (asset3D.Name != null && asset3D.Name != "")
                sentencia.AgregarParametro(new Parametro(asset3D.Name, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            // LoadingPosition goes as its enum integer, and the reader turns it back with
            // Enum.Parse when the column is non-NULL.
            sentencia.AgregarParametro(new Parametro(((int)asset3D.LoadingPosition).ToString()));
            if (asset3D.Data != null && asset3D.Data != "")
                sentencia.AgregarParametro(new Parametro(asset3D.Data, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            sentencia.AgregarParametro(new Parametro(asset3D.ActionsShowDistance.ToString()));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(asset3D.MarkerlessTracking).ToString()));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(asset3D.MarkerlessTrackingUpdate).ToString()));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(asset3D.CropProjectedShadow).ToString()));
            // PlaneManagerMode is the last value.
            sentencia.AgregarParametro(new Parametro(((int)asset3D.PlaneManagerMode).ToString()));

            // The scalar of this statement is the new asset ID.
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            long parentID = Int64.Parse(resultado.Scalar);

            // Actions are stored under the asset ID.
            InsertARObjectAction(asset3D.Actions, parentID);
        }

        /// <summary>
        /// Writes a text-to-speech object and its actions under the new ID.
        /// </summary>
        public void InsertTextToSpeech(TextToSpeech tts, long markerID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "InsertTextToSpeech";
            sentencia.Tipo = SentenciaTipo.Scalar;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(markerID.ToString()));
            // Paragraph must not be null: its Text goes with the text flag and its Language as an
            // enum integer.
            sentencia.AgregarParametro(new Parametro(tts.Paragraph.Text, true));
            sentencia.AgregarParametro(new Parametro(((int)tts.Paragraph.Language).ToString()));
            
            // Available languages are stored as enum integers joined by ';'. For example,
            // languages with values 3 and 7 give "3;7", and an empty array gives "".
            string langs = "";
            // AvailableLanguages is read without a null check, so it must be an array. Its length
            // decides how many codes are joined.
            for (int i = 0; i < tts.AvailableLanguages.Length; i++)
            {
                langs += ((int)tts.AvailableLanguages[i]).ToString();
                if (i < tts.AvailableLanguages.Length - 1)
                    langs += ";";
            }
            // The joined list is sent even when it is empty; prvGetTextsToSpeech skips blank
            // pieces when reading.
            sentencia.AgregarParametro(new Parametro(langs, true));
            // Width is the only size sent for text to speech.
            sentencia.AgregarParametro(new Parametro(tts.Width.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(tts.OffsetX.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(tts.OffsetY.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(tts.OffsetZ.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(tts.RotationX.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(tts.RotationY.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(tts.RotationZ.ToString().Replace(",", ".")));
            // Surface goes as its enum integer and ProjectedShadow as 1 or 0.
            sentencia.AgregarParametro(new Parametro(((int)tts.Surface).ToString()));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(tts.ProjectedShadow).ToString()));
            if (tts.Name != null && tts.Name != "")
                sentencia.AgregarParametro(new Parametro(tts.Name, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            if (tts.Data != null && tts.Data != "")
                sentencia.AgregarParametro(new Parametro(tts.Data, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            sentencia.AgregarParametro(new Parametro(tts.ActionsShowDistance.ToString()));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(tts.MarkerlessTracking).ToString()));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(tts.MarkerlessTrackingUpdate).ToString()));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(tts.CropProjectedShadow).ToString()));

            // Avatar is stored as NULL when null or empty.
            if (tts.Avatar != null && tts.Avatar != "")
                sentencia.AgregarParametro(new Parametro(tts.Avatar, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            
            // VoiceGender and PlaneManagerMode go as enum integers; the reader parses VoiceGender
            // with int.Parse.
            sentencia.AgregarParametro(new Parametro(((int)tts.VoiceGender).ToString()));
            sentencia.AgregarParametro(new Parametro(((int)tts.PlaneManagerMode).ToString()));

            // Triggers use the same packing as in InsertVideo.
            if (tts.Triggers != null && tts.Triggers.Length > 0)
            {
                string s = "";
                for (int i = 0; i < tts.Triggers.Length; i++)
                {
                    s += tts.Triggers[i].Position.ToString() + ";";
                    s += (int)tts.Triggers[i].Sync + ";";
                    s += tts.Triggers[i].Target + ";";
                    s += tts.Triggers[i].Message + ";";
                    s += tts.Triggers[i].Parameter;
                    if (i < tts.Triggers.Length - 1)
                        s += "|";
                }
                // The packed trigger text, or NULL when there are none, is the last value.
                sentencia.AgregarParametro(new Parametro(s, true));
            }
            else
                sentencia.AgregarParametro(new Parametro("null"));            

            // The scalar is the new text-to-speech ID.
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            long parentID = Int64.Parse(resultado.Scalar);
                                    
            // Actions are stored under the text-to-speech ID.
            InsertARObjectAction(tts.Actions, parentID);
        }

        /// <summary>
        /// Writes a content feed and its actions under the new feed ID.
        /// </summary>
        public void InsertContentFeed(ContentFeed feed, long markerID)
        {            
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "InsertContentFeed";
            sentencia.Tipo = SentenciaTipo.Scalar;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(markerID.ToString()));
            // FeedUrl goes as it is; the reader escapes it but adds no media base.
            sentencia.AgregarParametro(new Parametro(feed.FeedUrl, true));
            if (feed.LinkUrl != null && feed.LinkUrl != "")
                sentencia.AgregarParametro(new Parametro(feed.LinkUrl, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            // ContentWidth and ContentHeight come ahead of the placement values.
            // prvGetContentFeeds reads them with int.Parse, so they must hold whole numbers.
            sentencia.AgregarParametro(new Parametro(feed.ContentWidth.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(feed.ContentHeight.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(feed.Width.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(feed.Height.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(feed.OffsetX.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(feed.OffsetY.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(feed.OffsetZ.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(feed.RotationX.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(feed.RotationY.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(feed.RotationZ.ToString().Replace(",", ".")));
            // Surface goes as its enum integer and ProjectedShadow as 1 or 0.
            sentencia.AgregarParametro(new Parametro(((int)feed.Surface).ToString()));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(feed.ProjectedShadow).ToString()));
            // Name is sent, but no Data value follows it, unlike every other AR object insert
            // here.
            if (feed.Name != null && feed.Name != "")
                sentencia.AgregarParametro(new Parametro(feed.Name, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            sentencia.AgregarParametro(new Parametro(feed.ActionsShowDistance.ToString()));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(feed.MarkerlessTracking).ToString()));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(feed.MarkerlessTrackingUpdate).ToString()));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(feed.CropProjectedShadow).ToString()));
            // PlaneManagerMode is the last value.
            sentencia.AgregarParametro(new Parametro(((int)feed.PlaneManagerMode).ToString()));

            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            // The scalar is the new feed ID.
            long parentID = Int64.Parse(resultado.Scalar);

            InsertARObjectAction(feed.Actions, parentID);
        }

        /// <summary>
        /// Stores contact info with its items and actions under the marker.
        /// </summary>
        public void InsertContactInfo(ContactInfo contactInfo, long markerID)
        {
            // Writes contact info, its items and its actions under the new ID.
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "InsertContactInfo";
            sentencia.Tipo = SentenciaTipo.Scalar;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            // The marker ID, then size, offset and rotation with dot separators.
            sentencia.AgregarParametro(new Parametro(markerID.ToString()));
            sentencia.AgregarParametro(new Parametro(contactInfo.Width.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(contactInfo.Height.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(contactInfo.OffsetX.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(contactInfo.OffsetY.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(contactInfo.OffsetZ.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(contactInfo.RotationX.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(contactInfo.RotationY.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(contactInfo.RotationZ.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(((int)contactInfo.Surface).ToString()));
            // Surface and ProjectedShadow come after the rotations, as in the other objects.
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(contactInfo.ProjectedShadow).ToString()));
            if (contactInfo.Name != null && contactInfo.Name != "")
                sentencia.AgregarParametro(new Parametro(contactInfo.Name, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            if (contactInfo.Data != null && contactInfo.Data != "")
                sentencia.AgregarParametro(new Parametro(contactInfo.Data, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            sentencia.AgregarParametro(new Parametro(contactInfo.ActionsShowDistance.ToString()));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(contactInfo.MarkerlessTracking).ToString()));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(contactInfo.MarkerlessTrackingUpdate).ToString()));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(contactInfo.CropProjectedShadow).ToString()));
            // PlaneManagerMode is the last value of the contact info row.
            sentencia.AgregarParametro(new Parametro(((int)contactInfo.PlaneManagerMode).ToString()));

            DBRespuesta resultado = _TorveNia.SQL(sentencia);
			// The new contact-info ID links the items and actions below.
			long parentID = Int64.Parse( resultado.Scalar );

			//Contact Info Items (if any)
			foreach(ContactInfoItem item in contactInfo.Items)
			{
				// contactInfo.Items is enumerated without a null check, so it must be an array,
				// possibly empty.
				Sentencia sentenciaItem = new Sentencia();
                
                sentenciaItem.Nombre = "InsertContactInfoItem";
                sentenciaItem.Tipo = SentenciaTipo.Insert;
				sentenciaItem.EsTransaccion = _TorveNia.EstaEnTransaccion;
				
				// Items are stored under the new contact-info ID.
				sentenciaItem.AgregarParametro(new Parametro(parentID.ToString() ));                
				// Item Type goes as its enum integer; the reader turns it back with Enum.Parse and
				// no NULL check.
				sentenciaItem.AgregarParametro(new Parametro(((int)item.Type).ToString()));
				// Address goes as it is. The reader escapes it with Uri.EscapeUriString, so a
				// space comes back as %20.
				sentenciaItem.AgregarParametro(new Parametro(item.Address, true));
				// Subject and Body are stored as NULL when null or empty.
				if ( item.Subject != null && item.Subject != "" )
					sentenciaItem.AgregarParametro(new Parametro(item.Subject, true));
				else
					sentenciaItem.AgregarParametro(new Parametro("null"));
				if ( item.Body != null && item.Body != "" )
					sentenciaItem.AgregarParametro(new Parametro(item.Body, true));
				else
					sentenciaItem.AgregarParametro(new Parametro("null"));

				// One Insert per item, with no ID read back.
				_TorveNia.SQL(sentenciaItem);
			}

            // Actions come last, under the contact-info ID.
            InsertARObjectAction(contactInfo.Actions, parentID);
        }
                
        /// <summary>
        /// Writes a web view and its actions under the new ID.
        /// </summary>
        public void InsertWebView(WebView view, long markerID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "InsertWebView";
            sentencia.Tipo = SentenciaTipo.Scalar;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(markerID.ToString()));
            // Url and EmbedCode are each stored as NULL when null or empty, so both may be NULL
            // together.
            if (view.Url != null && view.Url != "")
                sentencia.AgregarParametro(new Parametro(view.Url, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));

            if (view.EmbedCode != null && view.EmbedCode != "")
                sentencia.AgregarParametro(new Parametro(view.EmbedCode, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));

            // IWidth and IHeight go with dot separators and are read back with ParsearDato<int>.
            sentencia.AgregarParametro(new Parametro(view.IWidth.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(view.IHeight.ToString().Replace(",", ".")));
            // Scale goes as its enum integer.
            sentencia.AgregarParametro(new Parametro(((int)view.Scale).ToString()));
            // CheckFBO goes as 1 or 0. The reader casts it straight to bool, so the column must be
            // filled.
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(view.CheckFBO).ToString()));
            // Then size, offset and rotation, as in the other AR objects.
            sentencia.AgregarParametro(new Parametro(view.Width.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(view.Height.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(view.OffsetX.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(view.OffsetY.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(view.OffsetZ.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(view.RotationX.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(view.RotationY.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(view.RotationZ.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(((int)view.Surface).ToString()));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(view.ProjectedShadow).ToString()));
            if (view.Name != null && view.Name != "")
                sentencia.AgregarParametro(new Parametro(view.Name, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            if (view.Data != null && view.Data != "")
                sentencia.AgregarParametro(new Parametro(view.Data, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            sentencia.AgregarParametro(new Parametro(view.ActionsShowDistance.ToString()));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(view.MarkerlessTracking).ToString()));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(view.MarkerlessTrackingUpdate).ToString()));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(view.CropProjectedShadow).ToString()));
            // PlaneManagerMode is the last value.
            sentencia.AgregarParametro(new Parametro(((int)view.PlaneManagerMode).ToString()));
            
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            // The scalar is the new web view ID.
            long parentID = Int64.Parse(resultado.Scalar);

            InsertARObjectAction(view.Actions, parentID);
        }

        /// <summary>
        /// Stores an assistant with its actions under the marker.
        /// </summary>
        public void InsertAssistant(Assistant assistant, long markerID)
        {
            // Writes an assistant and its actions under the new ID.
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "InsertAssistant";
            sentencia.Tipo = SentenciaTipo.Scalar;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(markerID.ToString()));
            // Width is the only size sent, followed by offset and rotation.
            sentencia.AgregarParametro(new Parametro(assistant.Width.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(assistant.OffsetX.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(assistant.OffsetY.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(assistant.OffsetZ.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(assistant.RotationX.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(assistant.RotationY.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(assistant.RotationZ.ToString().Replace(",", ".")));
            if (assistant.Name != null && assistant.Name != "")
                sentencia.AgregarParametro(new Parametro(assistant.Name, true));
			else
				sentencia.AgregarParametro(new Parametro("null"));
			if (assistant.Data != null && assistant.Data != "")
				sentencia.AgregarParametro(new Parametro(assistant.Data, true));
			else
				sentencia.AgregarParametro(new Parametro("null"));
            
            // AssistantID goes with the text flag and no empty check. GetAssistantLanguage looks
            // an assistant up by this same value.
            sentencia.AgregarParametro(new Parametro(assistant.AssistantID, true));
            if (assistant.Avatar != null && assistant.Avatar != "")
                sentencia.AgregarParametro(new Parametro(assistant.Avatar, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            // Language and VoiceGender go as enum integers; prvGetAssistants parses both with
            // Enum.Parse and no NULL check.
            sentencia.AgregarParametro(new Parametro(((int)assistant.Language).ToString()));            
            sentencia.AgregarParametro(new Parametro(((int)assistant.VoiceGender).ToString()));
            // WelcomeMessage goes as 1 or 0.
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(assistant.WelcomeMessage).ToString()));

            // Same ';'-joined language list as in InsertTextToSpeech.
            string langs = "";
            // AvailableLanguages must be an array; an empty one gives "".
            for (int i = 0; i < assistant.AvailableLanguages.Length; i++)
            {
                langs += ((int)assistant.AvailableLanguages[i]).ToString();
                if (i < assistant.AvailableLanguages.Length - 1)
                    langs += ";";
            }
            sentencia.AgregarParametro(new Parametro(langs, true));
            // VoicePitch goes with a dot separator and is the last value.
            sentencia.AgregarParametro(new Parametro(assistant.VoicePitch.ToString().Replace(",", ".")));

            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            // The scalar is the new assistant ID.
            long parentID = Int64.Parse(resultado.Scalar);

            InsertARObjectAction(assistant.Actions, parentID);
        }
        #endregion

        #region Getters

        /// <summary>
        /// Methods for Getting PArent/Marker class
        /// </summary>
        public Marker GetMarker(long ID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetMarker";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(ID.ToString()));

            Marker[] result = new Marker[0];
            // The fallback is a plain Marker, not a subtype, and is returned when no row matches.
            Marker mark = new Marker();

            // prvGetMarkers replaces each row with its concrete type, so a match comes back as a
            // FrameMarker, ImageTarget and so on, with its AR objects loaded.
            result = prvGetMarkers(sentencia);

            if (result.Length > 0)
                mark = result[0];

            return mark;
        }

        /// <summary>
        /// Returns every marker of the product as its concrete type. Each marker runs its own
        /// detail query and its AR object queries.
        /// </summary>
        public Marker[] GetMarkers(long productID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetMarkers";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(productID.ToString()));

            return prvGetMarkers(sentencia);
        }

        #endregion

        #region Product

        /// <summary>
        /// Issued as an Update statement; what "delete" changes is decided by the DeleteProduct
        /// procedure.
        /// </summary>
        public void DeleteProduct(long productID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "DeleteProduct";
            sentencia.Tipo = SentenciaTipo.Update;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(productID.ToString()));

            _TorveNia.SQL(sentencia);
        }

        /// <summary>
        /// Moves a product to another project: product ID first, destination project ID second.
        /// </summary>
        public void MoveProduct(long productID, long projectID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "MoveProduct";
            sentencia.Tipo = SentenciaTipo.Update;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(productID.ToString()));
            sentencia.AgregarParametro(new Parametro(projectID.ToString()));

            _TorveNia.SQL(sentencia);
        }

        /// <summary>
        /// The parameter order must match UpdateProduct exactly, and the effects add a variable
        /// number of values further down.
        /// </summary>
        public void UpdateProduct(Product product)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "UpdateProduct";
            sentencia.Tipo = SentenciaTipo.Update;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            // The product ID chooses the row. ProjectID is not among the values, so MoveProduct is
            // the method here that changes it.
            sentencia.AgregarParametro(new Parametro(product.ID.ToString()));
            // Name goes with the text flag and no empty check.
            sentencia.AgregarParametro(new Parametro(product.Name, true));
            // SimultaneousVideoPlay goes as 1 or 0.
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(product.SimultaneousVideoPlay).ToString()));
            // DataSet is dereferenced without a check, so a product must always carry a DataSet
            // instance.
            if (product.DataSet.XmlFileUrl != null && product.DataSet.XmlFileUrl != "")
                sentencia.AgregarParametro(new Parametro(product.DataSet.XmlFileUrl, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));

            // Each dataset URL is checked on its own, but prvGetProducts sets them back only when
            // both columns are non-NULL.
            if (product.DataSet.DatFileUrl != null && product.DataSet.DatFileUrl != "")
                sentencia.AgregarParametro(new Parametro(product.DataSet.DatFileUrl, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));

            // Scope goes as its enum integer.
            sentencia.AgregarParametro(new Parametro(((int)product.Scope).ToString()));
            // Token is stored as NULL when null or empty.
            if (product.Token != null && product.Token != "")
                sentencia.AgregarParametro(new Parametro(product.Token, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));

            // ShowAds goes as 1 or 0; the reader casts it straight to bool.
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(product.ShowAds).ToString()));

            // Image URLs, Title and Picture are written as given. The readers put the media base
            // in front of the image and picture values, so those are kept as relative paths.
            if (product.ImagePortraitUrl != null && product.ImagePortraitUrl != "")
                sentencia.AgregarParametro(new Parametro(product.ImagePortraitUrl, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));

            if (product.ImageLandscapeUrl != null && product.ImageLandscapeUrl != "")
                sentencia.AgregarParametro(new Parametro(product.ImageLandscapeUrl, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));

            if (product.Title != null && product.Title != "")
                sentencia.AgregarParametro(new Parametro(product.Title, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));

            if (product.Picture != null && product.Picture != "")
                sentencia.AgregarParametro(new Parametro(product.Picture, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));

            // A location is stored only when both coordinates are non-zero; a point with latitude
            // or longitude exactly 0 is stored as no location.
            if (product.Location != null && product.Location.Latitude != 0 && product.Location.Longitude != 0)
            {
                // Coordinates go with dot separators; latitude -34,6 under a comma culture goes
                // out as -34.6.
                sentencia.AgregarParametro(new Parametro(product.Location.Latitude.ToString().Replace(",", ".")));
                sentencia.AgregarParametro(new Parametro(product.Location.Longitude.ToString().Replace(",", ".")));
            }
            else
            {
                sentencia.AgregarParametro(new Parametro("null"));
                sentencia.AgregarParametro(new Parametro("null"));
            }

            // A radius of 0 or less is stored as NULL.
            if (product.LocationRadius > 0)
                sentencia.AgregarParametro(new Parametro(product.LocationRadius.ToString()));
            else
                sentencia.AgregarParametro(new Parametro("null"));

            // Each effect adds two values (enabled 1/0, then parameters or NULL) in array order.
            // The procedure expects bloom, colour correction, tilt shift and chromatic aberration
            // in that order, the order prvGetProducts builds, which gives eight values.
            foreach (PostProcessingEffect effect in product.Effects)
            {
                // true gives "1" and false gives "0".
                if (effect.Enabled == true)
                    sentencia.AgregarParametro(new Parametro("1"));
                else
                    sentencia.AgregarParametro(new Parametro("0"));

                // Only a null Parameters becomes NULL. An empty string is sent as empty text,
                // unlike most text fields here.
                if (effect.Parameters != null)
                    sentencia.AgregarParametro(new Parametro(effect.Parameters, true));
                else
                    sentencia.AgregarParametro(new Parametro("null"));
            }

            // Searchable goes as 1 or 0.
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(product.Searchable).ToString()));
            if (product.Description != null && product.Description != "")
                sentencia.AgregarParametro(new Parametro(product.Description, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            if (product.Instructions != null && product.Instructions != "")
                sentencia.AgregarParametro(new Parametro(product.Instructions, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            if (product.Tags != null && product.Tags != "")
                sentencia.AgregarParametro(new Parametro(product.Tags, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            // Language goes as its enum integer; the reader parses it with Enum.Parse when it is
            // non-NULL.
            sentencia.AgregarParametro(new Parametro(((int)product.Language).ToString()));
            // GoImmersive is stored as NULL when null or empty and comes back from the reader
            // without a base prefix.
            if (product.GoImmersive != null && product.GoImmersive != "")
                sentencia.AgregarParametro(new Parametro(product.GoImmersive, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            if (product.PrintableUrl != null && product.PrintableUrl != "")
                sentencia.AgregarParametro(new Parametro(product.PrintableUrl, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));

            // One Update statement carries the whole product; nothing is read back.
            _TorveNia.SQL(sentencia);
        }

        /// <summary>
        /// Same layout as UpdateProduct, except that the project ID takes the place of the product
        /// ID.
        /// </summary>
        public void InsertProduct(Product product)
        {
            Sentencia sentencia = new Sentencia();
            sentencia.Nombre = "InsertProduct";
            sentencia.Tipo = SentenciaTipo.Insert;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            // ProjectID chooses where the new product goes. The product's own ID is not sent, and
            // the Insert returns nothing that is read here.
            sentencia.AgregarParametro(new Parametro(product.ProjectID.ToString()));            
            sentencia.AgregarParametro(new Parametro(product.Name, true));
            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(product.SimultaneousVideoPlay).ToString()));
            // From here on the rules match UpdateProduct: dataset URLs, scope, token, ads, images,
            // location, radius, effects and the trailing text fields.
            if (product.DataSet.XmlFileUrl != null && product.DataSet.XmlFileUrl != "")
                sentencia.AgregarParametro(new Parametro(product.DataSet.XmlFileUrl, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));

            if (product.DataSet.DatFileUrl != null && product.DataSet.DatFileUrl != "")
                sentencia.AgregarParametro(new Parametro(product.DataSet.DatFileUrl, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));

            sentencia.AgregarParametro(new Parametro(((int)product.Scope).ToString()));
            if (product.Token != null && product.Token != "")
                sentencia.AgregarParametro(new Parametro(product.Token, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));

            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(product.ShowAds).ToString()));

            if (product.ImagePortraitUrl != null && product.ImagePortraitUrl != "")
                sentencia.AgregarParametro(new Parametro(product.ImagePortraitUrl, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));

            if (product.ImageLandscapeUrl != null && product.ImageLandscapeUrl != "")
                sentencia.AgregarParametro(new Parametro(product.ImageLandscapeUrl, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));

            if (product.Title != null && product.Title != "")
                sentencia.AgregarParametro(new Parametro(product.Title, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));

            if (product.Picture != null && product.Picture != "")
                sentencia.AgregarParametro(new Parametro(product.Picture, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));

            // A latitude or longitude of exactly 0 means no location here too.
            if (product.Location != null && product.Location.Latitude != 0 && product.Location.Longitude != 0)
            {
                sentencia.AgregarParametro(new Parametro(product.Location.Latitude.ToString().Replace(",", ".")));
                sentencia.AgregarParametro(new Parametro(product.Location.Longitude.ToString().Replace(",", ".")));
            }
            else
            {
                sentencia.AgregarParametro(new Parametro("null"));
                sentencia.AgregarParametro(new Parametro("null"));
            }

            if (product.LocationRadius > 0)
                sentencia.AgregarParametro(new Parametro(product.LocationRadius.ToString()));
            else
                sentencia.AgregarParametro(new Parametro("null"));

            // Effects must not be null and must come in the order prvGetProducts builds, two
            // values per effect.
            foreach (PostProcessingEffect effect in product.Effects)
            {
                if (effect.Enabled == true)
                    sentencia.AgregarParametro(new Parametro("1"));
                else
                    sentencia.AgregarParametro(new Parametro("0"));

                if (effect.Parameters != null)
                    sentencia.AgregarParametro(new Parametro(effect.Parameters, true));
                else
                    sentencia.AgregarParametro(new Parametro("null"));
            }

            sentencia.AgregarParametro(new Parametro(Convert.ToInt32(product.Searchable).ToString()));
            if (product.Description != null && product.Description != "")
                sentencia.AgregarParametro(new Parametro(product.Description, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            if (product.Instructions != null && product.Instructions != "")
                sentencia.AgregarParametro(new Parametro(product.Instructions, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            if (product.Tags != null && product.Tags != "")
                sentencia.AgregarParametro(new Parametro(product.Tags, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            sentencia.AgregarParametro(new Parametro(((int)product.Language).ToString()));
            if (product.GoImmersive != null && product.GoImmersive != "")
                sentencia.AgregarParametro(new Parametro(product.GoImmersive, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
            if (product.PrintableUrl != null && product.PrintableUrl != "")
                sentencia.AgregarParametro(new Parametro(product.PrintableUrl, true));
            else
                sentencia.AgregarParametro(new Parametro("null"));
                        
            // The new product's ID is not returned to the caller.
            _TorveNia.SQL(sentencia);
        }        

        #endregion

        #region Project

        /// <summary>
        /// Runs as an Update, like DeleteProduct; what a delete changes is up to the statement.
        /// </summary>
        public void DeleteProject(long projectID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "DeleteProject";
            sentencia.Tipo = SentenciaTipo.Update;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(projectID.ToString()));

            _TorveNia.SQL(sentencia);
        }

        /// <summary>
        /// Name first, then user ID; the new ID is not read back.
        /// </summary>
        public void InsertProject(Project project)
        {            
            Sentencia sentencia = new Sentencia();
            sentencia.Nombre = "InsertProject";
            sentencia.Tipo = SentenciaTipo.Insert;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            // Name goes with the text flag, then the owning user's ID.
            sentencia.AgregarParametro(new Parametro(project.Name, true));
            sentencia.AgregarParametro(new Parametro(project.UserID.ToString()));
            
            _TorveNia.SQL(sentencia);
        }

        /// <summary>
        /// Changes only the name of the project chosen by its ID.
        /// </summary>
        public void UpdateProject(Project project)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "UpdateProject";
            sentencia.Tipo = SentenciaTipo.Update;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(project.ID.ToString()));
            sentencia.AgregarParametro(new Parametro(project.Name, true));            
            
            _TorveNia.SQL(sentencia);
        }

        /// <summary>
        /// Reset and increment of the product usage counter; the counting itself happens in the
        /// procedures.
        /// </summary>
        public void ResetProductsCount(long userID)
        {
            // The only value sent is the user ID.
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "ResetProductsCount";
            sentencia.Tipo = SentenciaTipo.Update;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(userID.ToString()));

            _TorveNia.SQL(sentencia);
        }

        /// <summary>
        /// The only value sent is the product ID.
        /// </summary>
        public void ProductCount(long productID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "ProductCount";
            sentencia.Tipo = SentenciaTipo.Update;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(productID.ToString()));

            _TorveNia.SQL(sentencia);
        }

        #endregion
        
        #region Getters

        public Product GetProduct(long ID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetProduct";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(ID.ToString()));

            Product[] result = new Product[0];
            // The fallback Product, returned when no row matches.
            Product product = new Product();

            // Full load: markers, AR objects and notifications are fetched as well, and the
            // picture keeps its original URL.
            result = prvGetProducts(sentencia, false);

            if (result.Length > 0)
                product = result[0];

            return product;
        }

        /// <summary>
        /// Passing true for shortData returns products without markers or notifications, with the
        /// picture pointing to a 128x128 thumbnail.
        /// </summary>
        public Product[] GetProductsByLocation(Location location, int radius, int limit)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetProductsByLocation";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            // Coordinates use a dot as the decimal separator whatever the culture.
            sentencia.AgregarParametro(new Parametro(location.Latitude.ToString().Replace(",", ".")));
            sentencia.AgregarParametro(new Parametro(location.Longitude.ToString().Replace(",", ".")));
            // Radius and limit go as plain integers after the two coordinates.
            sentencia.AgregarParametro(new Parametro(radius.ToString()));
            sentencia.AgregarParametro(new Parametro(limit.ToString()));

            return prvGetProducts(sentencia, true);
        }

        /// <summary>
        /// Products of one project, filtered by text. GetProjects reaches this through
        /// prvGetProjects with an empty filter and a limit of 0.
        /// </summary>
        public Product[] GetProducts(long projectID, string filter, int limit)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetProducts";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(projectID.ToString()));
            // The filter goes with the text flag, whatever it contains.
            sentencia.AgregarParametro(new Parametro(filter, true));
            sentencia.AgregarParametro(new Parametro(limit.ToString()));

            // Full load: each product also loads its markers and current notifications.
            return prvGetProducts(sentencia, false);
        }

        /// <summary>
        /// Same as GetProducts, but products are chosen by referrer text instead of project.
        /// </summary>
        public Product[] GetProductsByReferrer(string referrer, string filter, int limit)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetProductsByReferrer";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(referrer, true));
            sentencia.AgregarParametro(new Parametro(filter, true));
            sentencia.AgregarParametro(new Parametro(limit.ToString()));

            return prvGetProducts(sentencia, false);
        }

        /// <summary>
        /// This overload runs GetProductsByName with only the filter and the limit.
        /// </summary>
        public Product[] GetProducts(string filter, int limit)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetProductsByName";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(filter, true));
            sentencia.AgregarParametro(new Parametro(limit.ToString()));

            return prvGetProducts(sentencia, false);
        }

        public Project GetProject(long ID, string filter, int limit)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetProject";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            // Only the project ID is sent with this query.
            sentencia.AgregarParametro(new Parametro(ID.ToString()));

            Project[] result = new Project[0];
            // The fallback Project, returned when no row matches.
            Project project = new Project();

            // filter and limit are not sent with this query; they apply to the products loaded for
            // the project.
            result = prvGetProjects(sentencia, false, filter, limit);

            if (result.Length > 0)
                project = result[0];

            return project;
        }

        public Project[] GetProjects(long userID, string filter, int limit)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetProjects";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            // User ID, filter and limit, in that order.
            sentencia.AgregarParametro(new Parametro(userID.ToString()));
            sentencia.AgregarParametro(new Parametro(filter, true));
            sentencia.AgregarParametro(new Parametro(limit.ToString()));

            // The projects are filtered by the arguments above, while the products loaded for each
            // project get an empty filter and a limit of 0.
            return prvGetProjects(sentencia, false, "", 0);
        }

        /// <summary>
        /// With shortData false each project triggers a product query, and each product in turn
        /// runs its marker and AR object queries, so cost grows with the whole tree.
        /// </summary>
        private Project[] prvGetProjects(Sentencia sentencia, bool shortData, string filter, int limit)
        {
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            // Sized from the row count; each slot gets a new Project.
            Project[] registros = new Project[resultado.DataView.Count];

            for (int I = 0; I < resultado.DataView.Count; I++)
            {
                registros[I] = new Project();
                // ID, Name and UserID go through ParsearDato with no NULL check.
                registros[I].ID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ID"]);
                registros[I].Name = _TorveNia.ParsearDato<string>(resultado.DataView[I]["Name"]);
                registros[I].UserID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["UserID"]);
                // Created and Modified are cast directly, so these columns must never be NULL.
                registros[I].Created = (DateTime)resultado.DataView[I]["Created"];
                registros[I].Modified = (DateTime)resultado.DataView[I]["Modified"];
                // GetProject and GetProjects both pass false, so products are always loaded along
                // these paths.
                if (!shortData)
                    registros[I].Products = GetProducts(registros[I].ID, filter, limit);
            }

            return registros;
        }

        /// <summary>
        /// Turns each product row into a Product. With shortData true it skips the marker and
        /// notification queries and builds a thumbnail link for Picture. With false it runs
        /// GetMarkers and GetProductNotifications for every product.
        /// </summary>
        private Product[] prvGetProducts(Sentencia sentencia, bool shortData)
        {
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            Product[] registros = new Product[resultado.DataView.Count];

            for (int I = 0; I < resultado.DataView.Count; I++)
            {
                registros[I] = new Product();
                // ID, Name, Count, UserID and ProjectID are read with ParsearDato and no NULL
                // check.
                registros[I].ID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ID"]);
                registros[I].Name = _TorveNia.ParsearDato<string>(resultado.DataView[I]["Name"]);

                // Optional text columns keep their defaults when NULL.
                if (!Convert.IsDBNull(resultado.DataView[I]["Description"]))
                    registros[I].Description = resultado.DataView[I]["Description"].ToString();
                if (!Convert.IsDBNull(resultado.DataView[I]["Instructions"]))
                    registros[I].Instructions = resultado.DataView[I]["Instructions"].ToString();
                if (!Convert.IsDBNull(resultado.DataView[I]["Tags"]))
                    registros[I].Tags = resultado.DataView[I]["Tags"].ToString();
                // Enum.Parse accepts the stored number as text, so "5" gives the member with value
                // 5. An undeclared number is accepted the same way.
                if (!Convert.IsDBNull(resultado.DataView[I]["Language"]))
                    registros[I].Language = (TextToSpeechLanguage)Enum.Parse(typeof(TextToSpeechLanguage), resultado.DataView[I]["Language"].ToString());

                // Cast directly from the row: SimultaneousVideoPlay, like ShowAds below, must be
                // non-NULL.
                registros[I].SimultaneousVideoPlay = (bool)resultado.DataView[I]["SimultaneousVideoPlay"];
                registros[I].Count = _TorveNia.ParsearDato<long>(resultado.DataView[I]["Count"]);
                registros[I].UserID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["UserID"]);
                registros[I].ProjectID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ProjectID"]);

                // Dataset URLs are set only when both files are present; a product with just one
                // of them gets neither.
                if (!Convert.IsDBNull(resultado.DataView[I]["XmlFileUrl"]) &&
                    !Convert.IsDBNull(resultado.DataView[I]["DatFileUrl"]))
                {
                    // Stored paths are relative and are prefixed with the media base URL, then
                    // escaped.
                    registros[I].DataSet.XmlFileUrl = Uri.EscapeUriString(_MediaBaseUrl + resultado.DataView[I]["XmlFileUrl"].ToString());
                    // Uri.EscapeUriString turns spaces and similar characters into percent codes,
                    // so a file "my set.dat" comes back as "my%20set.dat".
                    registros[I].DataSet.DatFileUrl = Uri.EscapeUriString(_MediaBaseUrl + resultado.DataView[I]["DatFileUrl"].ToString());
                }

                // Scope is parsed from its stored integer only when the column is non-NULL.
                if (!Convert.IsDBNull(resultado.DataView[I]["Scope"]))
                    registros[I].Scope = (ProductScope)Enum.Parse(typeof(ProductScope), resultado.DataView[I]["Scope"].ToString());

                // Token is read through ParsearDato only when non-NULL.
                if (!Convert.IsDBNull(resultado.DataView[I]["Token"]))
                    registros[I].Token = _TorveNia.ParsearDato<string>(resultado.DataView[I]["Token"]);

                registros[I].ShowAds = (bool)resultado.DataView[I]["ShowAds"];

                // Child collections load only for full reads; notifications are filtered with the
                // current time.
                if (!shortData)
                {
                    //Product to-Many Markers
                    registros[I].Markers = GetMarkers(registros[I].ID);
                    //Product to-Many ProductNotifications
                    registros[I].Notifications = GetProductNotifications(registros[I].ID, DateTime.Now);
                }

                // Portrait and landscape images always get the base prefix and escaping, with no
                // http check.
                if (!Convert.IsDBNull(resultado.DataView[I]["ImagePortraitUrl"]))
                    registros[I].ImagePortraitUrl = Uri.EscapeUriString(_MediaBaseUrl + resultado.DataView[I]["ImagePortraitUrl"].ToString());

                if (!Convert.IsDBNull(resultado.DataView[I]["ImageLandscapeUrl"]))
                    registros[I].ImageLandscapeUrl = Uri.EscapeUriString(_MediaBaseUrl + resultado.DataView[I]["ImageLandscapeUrl"].ToString());

                // TimeStamp is read from the row, but UpdateProduct and InsertProduct do not send
                // one.
                if (!Convert.IsDBNull(resultado.DataView[I]["TimeStamp"]))
                    registros[I].TimeStamp = (DateTime)resultado.DataView[I]["TimeStamp"];

                // SmartTerrain is also read here without being among the values the product
                // writers send.
                if (!Convert.IsDBNull(resultado.DataView[I]["SmartTerrain"]))
                    registros[I].SmartTerrain = (bool)resultado.DataView[I]["SmartTerrain"];

                // Title is read through ParsearDato only when non-NULL.
                if (!Convert.IsDBNull(resultado.DataView[I]["Title"]))
                    registros[I].Title = _TorveNia.ParsearDato<string>(resultado.DataView[I]["Title"]);

                if (!Convert.IsDBNull(resultado.DataView[I]["Picture"]))
                {
                    // Built as plain text first and escaped once at the end.
                    string pictureURI = "";
                    if (shortData == true)
                    {
                        // The thumbnail is served from the site root, found by removing "Media/"
                        // from the base URL. For example, a base of "<site>/Media/" and the file
                        // "p.jpg" give
                        // "<site>/ResizeImage.aspx?ImagePath=<site>/Media/p.jpg&Width=128&Height=128&C=1".
                        pictureURI = _MediaBaseUrl.Replace("Media/", "") + "ResizeImage.aspx?ImagePath=";
                        // The image path inside the query is the full media URL, not the relative
                        // path.
                        pictureURI += _MediaBaseUrl + resultado.DataView[I]["Picture"].ToString();
                        // Fixed 128 by 128 size; C=1 is passed as it stands.
                        pictureURI += "&Width=128&Height=128&C=1";
                    }
                    else
                        pictureURI = _MediaBaseUrl + resultado.DataView[I]["Picture"].ToString();

                    // The whole string is escaped at once, the query part of the thumbnail link
                    // included.
                    registros[I].Picture = Uri.EscapeUriString(pictureURI);
                }

                // A Location object exists only when the latitude column is non-NULL; otherwise
                // Location keeps its default.
                if (!Convert.IsDBNull(resultado.DataView[I]["LocationLatitude"]))
                {
                    registros[I].Location = new Location();
                    registros[I].Location.Latitude = _TorveNia.ParsearDato<float>(resultado.DataView[I]["LocationLatitude"]);
                    // Longitude is read whenever latitude is present, so the two are expected to
                    // be NULL together.
                    registros[I].Location.Longitude = _TorveNia.ParsearDato<float>(resultado.DataView[I]["LocationLongitude"]);
                }

                // LocationRadius is read as an int only when non-NULL.
                if (!Convert.IsDBNull(resultado.DataView[I]["LocationRadius"]))
                    registros[I].LocationRadius = _TorveNia.ParsearDato<int>(resultado.DataView[I]["LocationRadius"]);

                // All four effects are always returned, in a fixed order that matches the order
                // the writers expect. An effect whose column is NULL keeps its defaults.
                List<PostProcessingEffect> effects = new List<PostProcessingEffect>();
                // New effect objects for each row, so no state is shared between products.
                PostProcessingEffect bloomEffect = new PostProcessingEffect();
                PostProcessingEffect colorCorrectionEffect = new PostProcessingEffect();
                PostProcessingEffect tiltShiftEffect = new PostProcessingEffect();
                PostProcessingEffect chromaticAberrationEffect = new PostProcessingEffect();

                // Type is set before any column is read, so each effect keeps its kind even when
                // its columns are NULL.
                bloomEffect.Type = PostProcessingEffectType.Bloom;
                colorCorrectionEffect.Type = PostProcessingEffectType.ColorCorrection;
                tiltShiftEffect.Type = PostProcessingEffectType.TiltShift;
                chromaticAberrationEffect.Type = PostProcessingEffectType.ChromaticAberration;

                // The parameters column is looked at only when the enabled column is non-NULL.
                if (!Convert.IsDBNull(resultado.DataView[I]["FXBloom"]))
                {
                    bloomEffect.Enabled = (bool)resultado.DataView[I]["FXBloom"];
                    if (!Convert.IsDBNull(resultado.DataView[I]["FXBloomParameters"]))
                        bloomEffect.Parameters = resultado.DataView[I]["FXBloomParameters"].ToString();
                }

                if (!Convert.IsDBNull(resultado.DataView[I]["FXColorCorrection"]))
                {
                    colorCorrectionEffect.Enabled = (bool)resultado.DataView[I]["FXColorCorrection"];
                    if (!Convert.IsDBNull(resultado.DataView[I]["FXColorCorrectionParameters"]))
                        colorCorrectionEffect.Parameters = resultado.DataView[I]["FXColorCorrectionParameters"].ToString();
                }

                if (!Convert.IsDBNull(resultado.DataView[I]["FXTiltShift"]))
                {
                    tiltShiftEffect.Enabled = (bool)resultado.DataView[I]["FXTiltShift"];
                    if (!Convert.IsDBNull(resultado.DataView[I]["FXTiltShiftParameters"]))
                        tiltShiftEffect.Parameters = resultado.DataView[I]["FXTiltShiftParameters"].ToString();
                }

                if (!Convert.IsDBNull(resultado.DataView[I]["FXChromaticAberration"]))
                {
                    chromaticAberrationEffect.Enabled = (bool)resultado.DataView[I]["FXChromaticAberration"];
                    if (!Convert.IsDBNull(resultado.DataView[I]["FXChromaticAberrationParameters"]))
                        chromaticAberrationEffect.Parameters = resultado.DataView[I]["FXChromaticAberrationParameters"].ToString();
                }

                // Added in the fixed order bloom, colour correction, tilt shift, chromatic
                // aberration.
                effects.Add(bloomEffect);
                effects.Add(colorCorrectionEffect);
                effects.Add(tiltShiftEffect);
                effects.Add(chromaticAberrationEffect);

                // The array always has four entries.
                registros[I].Effects = effects.ToArray();

                // Searchable is cast to bool only when non-NULL.
                if (!Convert.IsDBNull(resultado.DataView[I]["Searchable"]))
                    registros[I].Searchable = (bool)resultado.DataView[I]["Searchable"];
                // GoImmersive is returned as stored, without a base prefix or escaping.
                if (!Convert.IsDBNull(resultado.DataView[I]["GoImmersive"]))
                    registros[I].GoImmersive = resultado.DataView[I]["GoImmersive"].ToString();
                // PrintableUrl gets the base prefix and escaping.
                if (!Convert.IsDBNull(resultado.DataView[I]["PrintableUrl"]))
                    registros[I].PrintableUrl = Uri.EscapeUriString(_MediaBaseUrl + resultado.DataView[I]["PrintableUrl"].ToString());
            }

            return registros;
        }

        /// <summary>
        /// Reads the base rows, then reloads each one as its concrete type: 1 frame marker, 2 image
        /// target, 3 cylinder, 4 multi, 5 object, 6 ground plane, 7 VuMark. Any other code leaves
        /// the base Marker with only ID and ProductID set.
        /// </summary>
        private Marker[] prvGetMarkers(Sentencia sentencia)
        {
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            Marker[] registros = new Marker[resultado.DataView.Count];

            for (int I = 0; I < resultado.DataView.Count; I++)
            {
                // A base Marker holds the ID while the type code is read.
                registros[I] = new Marker();
                registros[I].ID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ID"]);
                registros[I].ProductID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ProductID"]);

                // The type code is read as a byte, and each known code swaps the base object for
                // the result of the matching getter.
                switch (_TorveNia.ParsearDato<byte>(resultado.DataView[I]["Type"]))
                {
                    case 1:
                        // Each getter runs a second query by ID and then GetARObjects for that
                        // marker, so every marker costs several statements.
                        registros[I] = GetFrameMarker(registros[I].ID);
                        break;
                    case 2:
                        registros[I] = GetImageTarget(registros[I].ID);
                        break;
                    case 3:
                        registros[I] = GetCylinderTarget(registros[I].ID);
                        break;
                    case 4:
                        registros[I] = GetMultiTarget(registros[I].ID);
                        break;
                    case 5:
                        registros[I] = GetObjectTarget(registros[I].ID);
                        break;
                    case 6:
                        registros[I] = GetGroundPlane(registros[I].ID);
                        break;
                    case 7:
                        registros[I] = GetVuMark(registros[I].ID);
                        break;
                }
            }

            return registros;
        }

        /// <summary>
        /// Never returns null: when no row matches, it returns a new FrameMarker. The same holds
        /// for the other Get methods below.
        /// </summary>
        public FrameMarker GetFrameMarker(long ID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetFrameMarker";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(ID.ToString()));

            FrameMarker[] result = new FrameMarker[0];
            // The fallback, returned when no row matches; it has no AR objects loaded.
            FrameMarker m = new FrameMarker();

            // The reader also loads the AR objects of the matched frame marker.
            result = prvGetFrameMarkers(sentencia);

            if (result.Length > 0)
                m = result[0];

            return m;
        }

        public ImageTarget GetImageTarget(long ID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetImageTarget";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(ID.ToString()));

            ImageTarget[] result = new ImageTarget[0];
            // The fallback ImageTarget, returned when no row matches.
            ImageTarget m = new ImageTarget();

            result = prvGetImageTargets(sentencia);

            if (result.Length > 0)
                m = result[0];

            return m;
        }

        public CylinderTarget GetCylinderTarget(long ID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetCylinderTarget";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(ID.ToString()));

            CylinderTarget[] result = new CylinderTarget[0];
            // The fallback CylinderTarget, returned when no row matches.
            CylinderTarget m = new CylinderTarget();

            result = prvGetCylinderTargets(sentencia);

            if (result.Length > 0)
                m = result[0];

            return m;
        }

        public MultiTarget GetMultiTarget(long ID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetMultiTarget";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(ID.ToString()));

            MultiTarget[] result = new MultiTarget[0];
            // The fallback MultiTarget, returned when no row matches.
            MultiTarget m = new MultiTarget();

            result = prvGetMultiTargets(sentencia);

            if (result.Length > 0)
                m = result[0];

            return m;
        }

        public ObjectTarget GetObjectTarget(long ID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetObjectTarget";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(ID.ToString()));

            ObjectTarget[] result = new ObjectTarget[0];
            // The fallback ObjectTarget, returned when no row matches.
            ObjectTarget m = new ObjectTarget();

            result = prvGetObjectTargets(sentencia);

            if (result.Length > 0)
                m = result[0];

            return m;
        }

        public GrounPlane GetGroundPlane(long ID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetGroundPlane";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(ID.ToString()));

            GrounPlane[] result = new GrounPlane[0];
            // The fallback GrounPlane, returned when no row matches.
            GrounPlane m = new GrounPlane();

            result = prvGetGrounPlanes(sentencia);

            if (result.Length > 0)
                m = result[0];

            return m;
        }

        public VuMark GetVuMark(long ID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetVuMark";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(ID.ToString()));

            VuMark[] result = new VuMark[0];
            // The fallback VuMark, returned when no row matches.
            VuMark m = new VuMark();

            result = prvGetVuMarks(sentencia);

            if (result.Length > 0)
                m = result[0];

            return m;
        }

        private FrameMarker[] prvGetFrameMarkers(Sentencia sentencia)
        {
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            FrameMarker[] registros = new FrameMarker[resultado.DataView.Count];

            for (int I = 0; I < resultado.DataView.Count; I++)
            {
                registros[I] = new FrameMarker();
                registros[I].ID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ID"]);
                // MarkerID is read as an int with no NULL check.
                registros[I].MarkerID = _TorveNia.ParsearDato<int>(resultado.DataView[I]["MarkerID"]);
                // ProductID, then the AR objects, which load under this marker's ID.
                registros[I].ProductID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ProductID"]);

                //ARObject
                registros[I].ARObjects = GetARObjects(registros[I].ID);               
            }

            return registros;
        }

        private ImageTarget[] prvGetImageTargets(Sentencia sentencia)
        {
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            ImageTarget[] registros = new ImageTarget[resultado.DataView.Count];

            for (int I = 0; I < resultado.DataView.Count; I++)
            {
                registros[I] = new ImageTarget();
                registros[I].ID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ID"]);
                // Target has no NULL check; a NULL gives "".
                registros[I].Target = resultado.DataView[I]["Target"].ToString();
                // ExtendedTracking is cast straight to bool, so the column must be filled.
                registros[I].ExtendedTracking = (bool)resultado.DataView[I]["ExtendedTracking"];
                registros[I].ProductID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ProductID"]);

                // Type is parsed only when non-NULL and otherwise keeps its default.
                if (!Convert.IsDBNull(resultado.DataView[I]["Type"]))
                    registros[I].Type = (ImageTargetType)Enum.Parse(typeof(ImageTargetType), resultado.DataView[I]["Type"].ToString());
                // ImageUrl always gets the base prefix, with no http check.
                if (!Convert.IsDBNull(resultado.DataView[I]["ImageUrl"]))
                    registros[I].ImageUrl = Uri.EscapeUriString(_MediaBaseUrl + resultado.DataView[I]["ImageUrl"].ToString());
                // WidthInMeters is read as a float only when non-NULL.
                if (!Convert.IsDBNull(resultado.DataView[I]["WidthInMeters"]))
                    registros[I].WidthInMeters = _TorveNia.ParsearDato<float>(resultado.DataView[I]["WidthInMeters"]);

                //ARObject
                registros[I].ARObjects = GetARObjects(registros[I].ID);                
            }

            return registros;
        }

        private CylinderTarget[] prvGetCylinderTargets(Sentencia sentencia)
        {
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            CylinderTarget[] registros = new CylinderTarget[resultado.DataView.Count];

            for (int I = 0; I < resultado.DataView.Count; I++)
            {
                registros[I] = new CylinderTarget();
                registros[I].ID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ID"]);
                // Target and ExtendedTracking are read as for image targets.
                registros[I].Target = resultado.DataView[I]["Target"].ToString();
                registros[I].ExtendedTracking = (bool)resultado.DataView[I]["ExtendedTracking"];
                registros[I].ProductID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ProductID"]);

                //ARObject
                registros[I].ARObjects = GetARObjects(registros[I].ID);                
            }

            return registros;
        }

        private MultiTarget[] prvGetMultiTargets(Sentencia sentencia)
        {
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            MultiTarget[] registros = new MultiTarget[resultado.DataView.Count];

            for (int I = 0; I < resultado.DataView.Count; I++)
            {
                registros[I] = new MultiTarget();
                registros[I].ID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ID"]);
                registros[I].Target = resultado.DataView[I]["Target"].ToString();
                registros[I].ExtendedTracking = (bool)resultado.DataView[I]["ExtendedTracking"];
                registros[I].ProductID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ProductID"]);

                // Each cube size keeps its default when its column is NULL.
                if (!Convert.IsDBNull(resultado.DataView[I]["CubeWidth"]))
                    registros[I].CubeWidth = _TorveNia.ParsearDato<float>(resultado.DataView[I]["CubeWidth"]);
                if (!Convert.IsDBNull(resultado.DataView[I]["CubeHeight"]))
                    registros[I].CubeHeight = _TorveNia.ParsearDato<float>(resultado.DataView[I]["CubeHeight"]);
                if (!Convert.IsDBNull(resultado.DataView[I]["CubeLength"]))
                    registros[I].CubeLength = _TorveNia.ParsearDato<float>(resultado.DataView[I]["CubeLength"]);

                //ARObject
                registros[I].ARObjects = GetARObjects(registros[I].ID);                
            }

            return registros;
        }

        private GrounPlane[] prvGetGrounPlanes(Sentencia sentencia)
        {
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            GrounPlane[] registros = new GrounPlane[resultado.DataView.Count];

            for (int I = 0; I < resultado.DataView.Count; I++)
            {
                registros[I] = new GrounPlane();
                registros[I].ID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ID"]);
                // Mode is parsed with Enum.Parse and no NULL check, so the column must hold a
                // number.
                registros[I].Mode = (PlaneMode)Enum.Parse(typeof(PlaneMode), resultado.DataView[I]["Mode"].ToString());
                // EnableUIMode is cast straight to bool and must be non-NULL.
                registros[I].EnableUIMode = (bool)resultado.DataView[I]["EnableUIMode"];
                registros[I].ProductID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ProductID"]);
                // Height and distance are read as floats without NULL checks.
                registros[I].PlaneFinderHeight = _TorveNia.ParsearDato<float>(resultado.DataView[I]["PlaneFinderHeight"]);
                registros[I].MidAirPositionerDistance = _TorveNia.ParsearDato<float>(resultado.DataView[I]["MidAirPositionerDistance"]);

                if (!Convert.IsDBNull(resultado.DataView[I]["PhotosphereUrl"]))
                {
                    // Absolute http/https URLs are kept as they are; anything else is treated as a
                    // media-relative path.
                    if (resultado.DataView[I]["PhotosphereUrl"].ToString().StartsWith("http://") || resultado.DataView[I]["PhotosphereUrl"].ToString().StartsWith("https://"))
                        registros[I].PhotosphereUrl = Uri.EscapeUriString(resultado.DataView[I]["PhotosphereUrl"].ToString());
                    else
                        registros[I].PhotosphereUrl = Uri.EscapeUriString(_MediaBaseUrl + resultado.DataView[I]["PhotosphereUrl"].ToString());
                }

                // The later flags and modes keep their defaults when their columns are NULL.
                if (!Convert.IsDBNull(resultado.DataView[I]["EnableLightEstimation"]))
                    registros[I].EnableLightEstimation = (bool)resultado.DataView[I]["EnableLightEstimation"];
                if (!Convert.IsDBNull(resultado.DataView[I]["EnableCloudAnchor"]))
                    registros[I].EnableCloudAnchor = (bool)resultado.DataView[I]["EnableCloudAnchor"];
                if (!Convert.IsDBNull(resultado.DataView[I]["PlaneFindingMode"]))
                    registros[I].PlaneFindingMode = (PlaneFindingModeType)Enum.Parse(typeof(PlaneFindingModeType), resultado.DataView[I]["PlaneFindingMode"].ToString());
                if (!Convert.IsDBNull(resultado.DataView[I]["AugmentedFaceMode"]))
                    registros[I].AugmentedFaceMode = (AugmentedFaceModeType)Enum.Parse(typeof(AugmentedFaceModeType), resultado.DataView[I]["AugmentedFaceMode"].ToString());
                if (!Convert.IsDBNull(resultado.DataView[I]["EnableBackgroundRenderer"]))
                    registros[I].EnableBackgroundRenderer = (bool)resultado.DataView[I]["EnableBackgroundRenderer"];

                //ARObject
                registros[I].ARObjects = GetARObjects(registros[I].ID);                
            }

            return registros;
        }

        private VuMark[] prvGetVuMarks(Sentencia sentencia)
        {
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            VuMark[] registros = new VuMark[resultado.DataView.Count];

            for (int I = 0; I < resultado.DataView.Count; I++)
            {
                registros[I] = new VuMark();
                registros[I].ID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ID"]);
                // Type and Value have no NULL checks; a NULL Value gives "".
                registros[I].Type = (VuMarkType)Enum.Parse(typeof(VuMarkType), resultado.DataView[I]["Type"].ToString());
                registros[I].Value = resultado.DataView[I]["Value"].ToString();
                registros[I].ProductID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ProductID"]);

                //ARObject
                registros[I].ARObjects = GetARObjects(registros[I].ID);                
            }

            return registros;
        }

        private ObjectTarget[] prvGetObjectTargets(Sentencia sentencia)
        {
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            ObjectTarget[] registros = new ObjectTarget[resultado.DataView.Count];

            for (int I = 0; I < resultado.DataView.Count; I++)
            {
                registros[I] = new ObjectTarget();
                registros[I].ID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ID"]);
                registros[I].Target = resultado.DataView[I]["Target"].ToString();
                // ExtendedTracking is cast straight to bool, as in the other target readers.
                registros[I].ExtendedTracking = (bool)resultado.DataView[I]["ExtendedTracking"];
                registros[I].ProductID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ProductID"]);

                // Each size keeps its default when its column is NULL.
                if (!Convert.IsDBNull(resultado.DataView[I]["Height"]))
                    registros[I].Height = _TorveNia.ParsearDato<float>(resultado.DataView[I]["Height"]);
                if (!Convert.IsDBNull(resultado.DataView[I]["Length"]))
                    registros[I].Length = _TorveNia.ParsearDato<float>(resultado.DataView[I]["Length"]);
                if (!Convert.IsDBNull(resultado.DataView[I]["Width"]))
                    registros[I].Width = _TorveNia.ParsearDato<float>(resultado.DataView[I]["Width"]);
                if (!Convert.IsDBNull(resultado.DataView[I]["MaskUrl"]))
                {
                    // The presence of a mask depends only on MaskUrl. The other mask columns are
                    // then read without NULL checks, except the version.
                    registros[I].Mask = new ObjectTargetMask();
					// The mask URL always gets the base prefix, with no http check.
					registros[I].Mask.Url = Uri.EscapeUriString( _MediaBaseUrl + resultado.DataView[I]["MaskUrl"].ToString() );
					registros[I].Mask.Height = _TorveNia.ParsearDato<float>( resultado.DataView[I]["MaskHeight"] );
					registros[I].Mask.Length = _TorveNia.ParsearDato<float>( resultado.DataView[I]["MaskLength"] );
					registros[I].Mask.Width = _TorveNia.ParsearDato<float>( resultado.DataView[I]["MaskWidth"] );
					registros[I].Mask.OffsetX = _TorveNia.ParsearDato<float>( resultado.DataView[I]["MaskOffsetX"] );
					registros[I].Mask.OffsetY = _TorveNia.ParsearDato<float>( resultado.DataView[I]["MaskOffsetY"] );
					registros[I].Mask.OffsetZ = _TorveNia.ParsearDato<float>( resultado.DataView[I]["MaskOffsetZ"] );
					registros[I].Mask.RotationX = _TorveNia.ParsearDato<float>( resultado.DataView[I]["MaskRotationX"] );
					registros[I].Mask.RotationY = _TorveNia.ParsearDato<float>( resultado.DataView[I]["MaskRotationY"] );
					registros[I].Mask.RotationZ = _TorveNia.ParsearDato<float>( resultado.DataView[I]["MaskRotationZ"] );
                    if (!Convert.IsDBNull(resultado.DataView[I]["MaskVersion"]))
						registros[I].Mask.Version = _TorveNia.ParsearDato<int>( resultado.DataView[I]["MaskVersion"] );
                }

                //ARObject
                registros[I].ARObjects = GetARObjects(registros[I].ID);                
            }

            return registros;
        }

        /// <summary>
        /// Loads every AR object under a marker as its concrete type, with its actions.
        /// </summary>
        public ARObject[] GetARObjects(long markerID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetARObjects";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(markerID.ToString()));

            return prvGetARObjects(sentencia);
        }

        /// <summary>
        /// Loads one AR object by its own ID.
        /// </summary>
        public ARObject GetARObject(long ID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetARObject";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(ID.ToString()));

            ARObject[] result = new ARObject[0];
            // The fallback is a plain ARObject with no common columns read, returned when no row
            // matches.
            ARObject arObject = new ARObject();

            result = prvGetARObjects(sentencia);

            if (result.Length > 0)
                arObject = result[0];

            return arObject;
        }

        /// <summary>
        /// First builds the concrete subtype from the type code, then fills the common columns on
        /// it. This order matters: replacing the object after the common columns were set would
        /// discard them. Codes are 1 video, 2 slide, 3 3D asset, 4 text to speech, 5 feed, 6
        /// contact info, 7 web view, 8 holder and 9 assistant; any other code keeps the base
        /// ARObject.
        /// </summary>
        private ARObject[] prvGetARObjects(Sentencia sentencia)
        {
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            ARObject[] registros = new ARObject[resultado.DataView.Count];

            for (int I = 0; I < resultado.DataView.Count; I++)
            {
                // A base ARObject holds the ID for the type switch.
                registros[I] = new ARObject();
                registros[I].ID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ID"]);

                // The type code is read as a byte.
                switch (_TorveNia.ParsearDato<byte>(resultado.DataView[I]["Type"]))
                {
                    case 1:
                        // The concrete getter reads only the columns specific to its type; the
                        // shared ones come from this row below.
                        registros[I] = GetARObjectVideo(registros[I].ID);
                        break;
                    case 2:
                        registros[I] = GetARObjectImageSlide(registros[I].ID);
                        break;
                    case 3:
                        registros[I] = GetARObjectAsset3D(registros[I].ID);
                        break;
                    case 4:
                        registros[I] = GetARObjectTextToSpeech(registros[I].ID);
                        break;
                    case 5:
                        registros[I] = GetARObjectContentFeed(registros[I].ID);
                        break;
                    case 6:
                        registros[I] = GetARObjectContactInfo(registros[I].ID);
                        break;
                    case 7:
                        registros[I] = GetARObjectWebView(registros[I].ID);
                        break;
                    case 8:
                        registros[I] = GetARObjectHolder(registros[I].ID);
                        break;
                    case 9:
                        registros[I] = GetARObjectAssistant(registros[I].ID);
                        break;
                }

                // The common size, offset and rotation columns are read without NULL checks.
                registros[I].Width = _TorveNia.ParsearDato<double>(resultado.DataView[I]["Width"]);
                registros[I].Height = _TorveNia.ParsearDato<double>(resultado.DataView[I]["Height"]);
                registros[I].OffsetX = _TorveNia.ParsearDato<double>(resultado.DataView[I]["OffsetX"]);
                registros[I].OffsetY = _TorveNia.ParsearDato<double>(resultado.DataView[I]["OffsetY"]);
                registros[I].OffsetZ = _TorveNia.ParsearDato<double>(resultado.DataView[I]["OffsetZ"]);
                registros[I].RotationX = _TorveNia.ParsearDato<double>(resultado.DataView[I]["RotationX"]);
                registros[I].RotationY = _TorveNia.ParsearDato<double>(resultado.DataView[I]["RotationY"]);
                registros[I].RotationZ = _TorveNia.ParsearDato<double>(resultado.DataView[I]["RotationZ"]);
                // Surface is parsed only when non-NULL.
                if (!Convert.IsDBNull(resultado.DataView[I]["Surface"]))
                    registros[I].Surface = (SurfaceType)Enum.Parse(typeof(SurfaceType), resultado.DataView[I]["Surface"].ToString());

                // Immersive is parsed only when non-NULL; for assets it matches the immersion
                // block sent at insert time.
                if (!Convert.IsDBNull(resultado.DataView[I]["Immersive"]))
                    registros[I].Immersive = (ImmersiveType)Enum.Parse(typeof(ImmersiveType), resultado.DataView[I]["Immersive"].ToString());

                if (!Convert.IsDBNull(resultado.DataView[I]["ProjectedShadow"]))
                    registros[I].ProjectedShadow = (bool)resultado.DataView[I]["ProjectedShadow"];

                if (!Convert.IsDBNull(resultado.DataView[I]["CropProjectedShadow"]))
                    registros[I].CropProjectedShadow = (bool)resultado.DataView[I]["CropProjectedShadow"];                

                // Name, Enabled, Data and the distance and tracking values keep their defaults
                // when NULL.
                if (!Convert.IsDBNull(resultado.DataView[I]["Name"]))
                    registros[I].Name = resultado.DataView[I]["Name"].ToString();
                if (!Convert.IsDBNull(resultado.DataView[I]["Enabled"]))
                    registros[I].Enabled = (bool)resultado.DataView[I]["Enabled"];
                if (!Convert.IsDBNull(resultado.DataView[I]["Data"]))
                    registros[I].Data = resultado.DataView[I]["Data"].ToString();
                if (!Convert.IsDBNull(resultado.DataView[I]["ActionsShowDistance"]))
                    registros[I].ActionsShowDistance = _TorveNia.ParsearDato<int>(resultado.DataView[I]["ActionsShowDistance"]);
                if (!Convert.IsDBNull(resultado.DataView[I]["MarkerlessTracking"]))
                    registros[I].MarkerlessTracking = (bool)resultado.DataView[I]["MarkerlessTracking"];
                if (!Convert.IsDBNull(resultado.DataView[I]["MarkerlessTrackingUpdate"]))
                    registros[I].MarkerlessTrackingUpdate = (bool)resultado.DataView[I]["MarkerlessTrackingUpdate"];
                // Actions load after these flags, under the same AR object ID.
                if (!Convert.IsDBNull(resultado.DataView[I]["ActivateOnFirstTracking"]))
                    registros[I].ActivateOnFirstTracking = (bool)resultado.DataView[I]["ActivateOnFirstTracking"];

                //ARAction
                registros[I].Actions = prvGetARObjectActions(registros[I].ID);

                // PlaneManagerMode is parsed only when non-NULL.
                if (!Convert.IsDBNull(resultado.DataView[I]["PlaneManagerMode"]))
                    registros[I].PlaneManagerMode = (PlaneManagerModeType)Enum.Parse(typeof(PlaneManagerModeType), resultado.DataView[I]["PlaneManagerMode"].ToString());

            }

            return registros;
        }

        public Video GetARObjectVideo(long ID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetARObjectVideo";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(ID.ToString()));

            Video[] result = new Video[0];
            // The fallback Video, which prvGetARObjects still fills with the shared columns.
            Video obj = new Video();

            result = prvGetVideos(sentencia);

            if (result.Length > 0)
                obj = result[0];

            return obj;
        }

        private Video[] prvGetVideos(Sentencia sentencia)
        {
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            Video[] registros = new Video[resultado.DataView.Count];

            for (int I = 0; I < resultado.DataView.Count; I++)
            {
                registros[I] = new Video();
                registros[I].ID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ID"]);

                // Url has no NULL check; a NULL becomes "" and so gives the escaped media base
                // alone.
                if (resultado.DataView[I]["Url"].ToString().StartsWith("http://") || resultado.DataView[I]["Url"].ToString().StartsWith("https://"))
                    registros[I].Url = Uri.EscapeUriString(resultado.DataView[I]["Url"].ToString());
                else
                    registros[I].Url = Uri.EscapeUriString(_MediaBaseUrl + resultado.DataView[I]["Url"].ToString());
                // A NULL or empty keyframe leaves KeyframeUrl unset; the check compares the text
                // to "", which covers both.
                if (resultado.DataView[I]["KeyframeUrl"].ToString() != "")
                {
                    if (resultado.DataView[I]["KeyframeUrl"].ToString().StartsWith("http://") || resultado.DataView[I]["KeyframeUrl"].ToString().StartsWith("https://"))
                        registros[I].KeyframeUrl = Uri.EscapeUriString(resultado.DataView[I]["KeyframeUrl"].ToString());
                    else
                        registros[I].KeyframeUrl = Uri.EscapeUriString(_MediaBaseUrl + resultado.DataView[I]["KeyframeUrl"].ToString());
                }
                // KeepAspectRatio is cast straight to bool and must be non-NULL.
                registros[I].KeepAspectRatio = (bool)resultado.DataView[I]["KeepAspectRatio"];

                // Chroma values are read one by one, so a colour stored while ChromaKey is off
                // would still be returned.
                if (!Convert.IsDBNull(resultado.DataView[I]["ChromaKey"]))
                    registros[I].ChromaKey = (bool)resultado.DataView[I]["ChromaKey"];
                if (!Convert.IsDBNull(resultado.DataView[I]["ChromaKeyColor"]))
                    registros[I].ChromaKeyColor = resultado.DataView[I]["ChromaKeyColor"].ToString();
                // float.Parse uses the current culture, unlike the ParsearDato reads used
                // elsewhere.
                if (!Convert.IsDBNull(resultado.DataView[I]["ChromaKeyThreshold"]))
                    registros[I].ChromaKeyThreshold = float.Parse(resultado.DataView[I]["ChromaKeyThreshold"].ToString());
                if (!Convert.IsDBNull(resultado.DataView[I]["ChromaKeySmoothing"]))
                    registros[I].ChromaKeySmoothing = float.Parse(resultado.DataView[I]["ChromaKeySmoothing"].ToString());

                if (!Convert.IsDBNull(resultado.DataView[I]["AutoPlay"]))
                    registros[I].AutoPlay = (bool)resultado.DataView[I]["AutoPlay"];
                if (!Convert.IsDBNull(resultado.DataView[I]["HidePlayIcon"]))
                    registros[I].HidePlayIcon = (bool)resultado.DataView[I]["HidePlayIcon"];

                // LocalPath comes back as stored, without prefix or escaping.
                if (!Convert.IsDBNull(resultado.DataView[I]["LocalPath"]))
                    registros[I].LocalPath = resultado.DataView[I]["LocalPath"].ToString();

                //Video Items
                registros[I].Items = prvGetVideoItems(registros[I].ID);

                if (!Convert.IsDBNull(resultado.DataView[I]["Triggers"]))
                {
                    List<Trigger> triggers = new List<Trigger>();
                    // Splitting "a|b" gives two entries. A trailing '|' would add an empty entry,
                    // which the five-field test drops.
                    string[] split1 = resultado.DataView[I]["Triggers"].ToString().Split(new char[] { '|' });
                    foreach (string tri in split1)
                    {
                        string[] split2 = tri.Split(new char[] { ';' });
                        // Entries without exactly five fields are skipped instead of failing the
                        // whole list.
                        if (split2.Length == 5)
                        {
                            Trigger trigger = new Trigger();
                            // Reset before each TryParse, so a failed parse leaves Position at its
                            // default.
                            int result = 0;
                            if (int.TryParse(split2[0], out result))
                                trigger.Position = result;
                            // Sync has no TryParse guard, so a non-numeric value throws and aborts
                            // the whole read.
                            trigger.Sync = (SyncType)int.Parse(split2[1]);
                            // Target, Message and Parameter are taken as the raw text between
                            // separators.
                            trigger.Target = split2[2];
                            trigger.Message = split2[3];
                            trigger.Parameter = split2[4];
                            triggers.Add(trigger);
                        }
                    }

                    // Triggers is set only when the column is non-NULL and otherwise keeps its
                    // default.
                    registros[I].Triggers = triggers.ToArray();
                }

                // MusicUrl always gets the base prefix, without the http check used for Url.
                if (!Convert.IsDBNull(resultado.DataView[I]["MusicUrl"]))
                    registros[I].MusicUrl = Uri.EscapeUriString(_MediaBaseUrl + resultado.DataView[I]["MusicUrl"].ToString());
                // MusicVolume is read as a float only when non-NULL.
                if (!Convert.IsDBNull(resultado.DataView[I]["MusicVolume"]))
                    registros[I].MusicVolume = _TorveNia.ParsearDato<float>(resultado.DataView[I]["MusicVolume"]);
            }

            return registros;
        }

        public Asset3D GetARObjectAsset3D(long ID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetARObjectAsset3D";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(ID.ToString()));

            Asset3D[] result = new Asset3D[0];
            Asset3D asset3D = new Asset3D();

            result = prvGetAssets3D(sentencia);

            if (result.Length > 0)
                asset3D = result[0];

            return asset3D;
        }

        private Asset3D[] prvGetAssets3D(Sentencia sentencia)
        {
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            Asset3D[] registros = new Asset3D[resultado.DataView.Count];

            for (int I = 0; I < resultado.DataView.Count; I++)
            {
                registros[I] = new Asset3D();
                registros[I].ID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ID"]);

                // Same http rule as for videos: absolute URLs are kept and anything else gets the
                // media base.
                if (resultado.DataView[I]["Url"].ToString().StartsWith("http://") || resultado.DataView[I]["Url"].ToString().StartsWith("https://"))
                    registros[I].Url = Uri.EscapeUriString(resultado.DataView[I]["Url"].ToString());
                else
                    registros[I].Url = Uri.EscapeUriString(_MediaBaseUrl + resultado.DataView[I]["Url"].ToString());        
                // AssetName and Version have no NULL checks.
                registros[I].AssetName = resultado.DataView[I]["AssetName"].ToString();
                registros[I].Version = _TorveNia.ParsearDato<int>(resultado.DataView[I]["Version"]);

                // Each immersion value keeps its default when NULL, which is what InsertAsset3D
                // writes for assets that are not Im360.
                if (!Convert.IsDBNull(resultado.DataView[I]["ImmersionCameraPositionX"]))
					registros[I].ImmersionCameraPositionX = _TorveNia.ParsearDato<float>( resultado.DataView[I]["ImmersionCameraPositionX"] );
				if (!Convert.IsDBNull(resultado.DataView[I]["ImmersionCameraPositionY"]))
					registros[I].ImmersionCameraPositionY = _TorveNia.ParsearDato<float>( resultado.DataView[I]["ImmersionCameraPositionY"] );
				if (!Convert.IsDBNull(resultado.DataView[I]["ImmersionCameraPositionZ"]))
					registros[I].ImmersionCameraPositionZ = _TorveNia.ParsearDato<float>( resultado.DataView[I]["ImmersionCameraPositionZ"] );				
				// The photosphere uses the same http rule as Url.
				if (!Convert.IsDBNull(resultado.DataView[I]["ImmersionPhotoSphereUrl"]))
				{
                    if (resultado.DataView[I]["ImmersionPhotoSphereUrl"].ToString().StartsWith("http://") || resultado.DataView[I]["ImmersionPhotoSphereUrl"].ToString().StartsWith("https://"))
                        registros[I].ImmersionPhotoSphereUrl = Uri.EscapeUriString(resultado.DataView[I]["ImmersionPhotoSphereUrl"].ToString());
                    else
                        registros[I].ImmersionPhotoSphereUrl = Uri.EscapeUriString(_MediaBaseUrl + resultado.DataView[I]["ImmersionPhotoSphereUrl"].ToString());
				}
				if (!Convert.IsDBNull(resultado.DataView[I]["ImmersionAssetScale"]))
					registros[I].ImmersionAssetScale = _TorveNia.ParsearDato<float>( resultado.DataView[I]["ImmersionAssetScale"] );
				if (!Convert.IsDBNull(resultado.DataView[I]["ImmersionCameraSpeed"]))
					registros[I].ImmersionCameraSpeed = _TorveNia.ParsearDato<float>( resultado.DataView[I]["ImmersionCameraSpeed"] );
				if (!Convert.IsDBNull(resultado.DataView[I]["ImmersionCameraBob"]))
					registros[I].ImmersionCameraBob = (bool)resultado.DataView[I]["ImmersionCameraBob"];
				if (!Convert.IsDBNull(resultado.DataView[I]["ImmersionSphereScale"]))
					registros[I].ImmersionSphereScale = _TorveNia.ParsearDato<float>( resultado.DataView[I]["ImmersionSphereScale"] );
				if (!Convert.IsDBNull(resultado.DataView[I]["ImmersionAssetPositionX"]))
					registros[I].ImmersionAssetPositionX = _TorveNia.ParsearDato<float>( resultado.DataView[I]["ImmersionAssetPositionX"] );
				if (!Convert.IsDBNull(resultado.DataView[I]["ImmersionAssetPositionY"]))
					registros[I].ImmersionAssetPositionY = _TorveNia.ParsearDato<float>( resultado.DataView[I]["ImmersionAssetPositionY"] );
				if (!Convert.IsDBNull(resultado.DataView[I]["ImmersionAssetPositionZ"]))
					registros[I].ImmersionAssetPositionZ = _TorveNia.ParsearDato<float>( resultado.DataView[I]["ImmersionAssetPositionZ"] );
                
                // LoadingPosition is parsed only when non-NULL.
                if (!Convert.IsDBNull(resultado.DataView[I]["LoadingPosition"]))
                    registros[I].LoadingPosition = (LoadingPositionType)Enum.Parse(typeof(LoadingPositionType), resultado.DataView[I]["LoadingPosition"].ToString());
            }

            return registros;
        }

        public ImageSlide GetARObjectImageSlide(long ID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetARObjectImageSlide";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(ID.ToString()));
            
            ImageSlide[] result = new ImageSlide[0];
            ImageSlide imageSlide = new ImageSlide();

            result = prvGetImageSlides(sentencia);

            if (result.Length > 0)
                imageSlide = result[0];

            return imageSlide;
        }

        private ImageSlide[] prvGetImageSlides(Sentencia sentencia)
        {
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            ImageSlide[] registros = new ImageSlide[resultado.DataView.Count];

            for (int I = 0; I < resultado.DataView.Count; I++)
            {
                registros[I] = new ImageSlide();
                registros[I].ID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ID"]);
                // LinkUrl is escaped but gets no base prefix.
                if (!Convert.IsDBNull(resultado.DataView[I]["LinkUrl"]))
                    registros[I].LinkUrl = Uri.EscapeUriString(resultado.DataView[I]["LinkUrl"].ToString());
                // Cast directly to int, so the Time column must hold an int value.
                if (!Convert.IsDBNull(resultado.DataView[I]["Time"]))
                    registros[I].Time = (int)resultado.DataView[I]["Time"];
                // Transition is parsed only when non-NULL.
                if (!Convert.IsDBNull(resultado.DataView[I]["Transition"]))
                    registros[I].Transition = (TransitionType)Enum.Parse(typeof(TransitionType), resultado.DataView[I]["Transition"].ToString());

                // MusicUrl always gets the base prefix.
                if (!Convert.IsDBNull(resultado.DataView[I]["MusicUrl"]))
                    registros[I].MusicUrl = Uri.EscapeUriString(_MediaBaseUrl + resultado.DataView[I]["MusicUrl"].ToString());
                if (!Convert.IsDBNull(resultado.DataView[I]["MusicVolume"]))
                    registros[I].MusicVolume = _TorveNia.ParsearDato<float>(resultado.DataView[I]["MusicVolume"]);

                // Items load under the slide ID, one query per slide.
                registros[I].Items = prvGetImageSlidesItems(registros[I].ID);                                
            }

            return registros;
        }

        private VideoItem[] prvGetVideoItems(long videoID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetVideoItems";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(videoID.ToString()));

            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            VideoItem[] registros = new VideoItem[resultado.DataView.Count];

            for (int I = 0; I < resultado.DataView.Count; I++)
            {
                registros[I] = new VideoItem();
                registros[I].ID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ID"]);
                // Item Url has no NULL check and follows the http rule.
                if (resultado.DataView[I]["Url"].ToString().StartsWith("http://") || resultado.DataView[I]["Url"].ToString().StartsWith("https://"))
                    registros[I].Url = Uri.EscapeUriString(resultado.DataView[I]["Url"].ToString());
                else
                    registros[I].Url = Uri.EscapeUriString(_MediaBaseUrl + resultado.DataView[I]["Url"].ToString());
                // LocalPath, Title and Description keep their defaults when NULL.
                if (!Convert.IsDBNull(resultado.DataView[I]["LocalPath"]))
                    registros[I].LocalPath = resultado.DataView[I]["LocalPath"].ToString();
                if (!Convert.IsDBNull(resultado.DataView[I]["Title"]))
                    registros[I].Title = resultado.DataView[I]["Title"].ToString();
                if (!Convert.IsDBNull(resultado.DataView[I]["Description"]))
                    registros[I].Description = resultado.DataView[I]["Description"].ToString();

                if (!Convert.IsDBNull(resultado.DataView[I]["References"]))
                {
                    List<SphereReference> refs = new List<SphereReference>();
                    // Same splitting as triggers: '|' between entries and ';' between the five
                    // fields.
                    string[] split1 = resultado.DataView[I]["References"].ToString().Split(new char[] { '|' });
                    foreach (string r in split1)
                    {
                        string[] split2 = r.Split(new char[] { ';' });
                        // Entries must split into five fields. Each number that fails to parse
                        // leaves its field at the default, because result is reset to 0 before
                        // each TryParse.
                        if (split2.Length == 5)
                        {
                            // A new reference for each entry that has exactly five fields.
                            SphereReference sr = new SphereReference();
                            int result = 0;
                            if (int.TryParse(split2[0], out result))
                                sr.ItemIndexToGo = result;
                            // Title is kept as written, empty or not.
                            sr.Title = split2[1];
                            result = 0;
                            if (int.TryParse(split2[2], out result))
                                sr.RotationX = result;
                            result = 0;
                            if (int.TryParse(split2[3], out result))
                                sr.RotationY = result;
                            result = 0;
                            if (int.TryParse(split2[4], out result))
                                sr.RotationZ = result;
                            refs.Add(sr);
                        }
                    }

                    // References is set only when the column is non-NULL.
                    registros[I].References = refs.ToArray();
                }
            }

            return registros;
        }

        private ImageSlideItem[] prvGetImageSlidesItems(long imageSlideID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetImageSlideItems";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(imageSlideID.ToString()));

            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            ImageSlideItem[] registros = new ImageSlideItem[resultado.DataView.Count];

            for (int I = 0; I < resultado.DataView.Count; I++)
            {
                registros[I] = new ImageSlideItem();
                registros[I].ID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ID"]);
                // ImageUrl has no NULL check and follows the http rule.
                if (resultado.DataView[I]["ImageUrl"].ToString().StartsWith("http://") || resultado.DataView[I]["ImageUrl"].ToString().StartsWith("https://"))
                    registros[I].ImageUrl = Uri.EscapeUriString(resultado.DataView[I]["ImageUrl"].ToString());
                else
                    registros[I].ImageUrl = Uri.EscapeUriString(_MediaBaseUrl + resultado.DataView[I]["ImageUrl"].ToString());
                // Title has no NULL check; a NULL gives "".
                registros[I].Title = resultado.DataView[I]["Title"].ToString();
                // LinkUrl is escaped but gets no base prefix.
                if (!Convert.IsDBNull(resultado.DataView[I]["LinkUrl"]))
                    registros[I].LinkUrl = Uri.EscapeUriString(resultado.DataView[I]["LinkUrl"].ToString());
                if (!Convert.IsDBNull(resultado.DataView[I]["Description"]))
                    registros[I].Description = resultado.DataView[I]["Description"].ToString();

                // Same five-field parsing as the video item references.
                if (!Convert.IsDBNull(resultado.DataView[I]["References"]))
                {
                    List<SphereReference> refs = new List<SphereReference>();
                    string[] split1 = resultado.DataView[I]["References"].ToString().Split(new char[] { '|' });
                    foreach (string r in split1)
                    {
                        string[] split2 = r.Split(new char[] { ';' });
                        if (split2.Length == 5)
                        {
                            SphereReference sr = new SphereReference();
                            int result = 0;
                            if (int.TryParse(split2[0], out result))
                                sr.ItemIndexToGo = result;
                            sr.Title = split2[1];
                            result = 0;
                            if (int.TryParse(split2[2], out result))
                                sr.RotationX = result;
                            result = 0;
                            if (int.TryParse(split2[3], out result))
                                sr.RotationY = result;
                            result = 0;
                            if (int.TryParse(split2[4], out result))
                                sr.RotationZ = result;
                            refs.Add(sr);
                        }
                    }

                    // References is set only when the column is non-NULL.
                    registros[I].References = refs.ToArray();
                }
            }

            return registros;
        }

        public TextToSpeech GetARObjectTextToSpeech(long ID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetARObjectTextToSpeech";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(ID.ToString()));

            TextToSpeech[] result = new TextToSpeech[0];
            TextToSpeech tts = new TextToSpeech();

            result = prvGetTextsToSpeech(sentencia);

            if (result.Length > 0)
                tts = result[0];

            return tts;
        }

        private TextToSpeech[] prvGetTextsToSpeech(Sentencia sentencia)
        {
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            TextToSpeech[] registros = new TextToSpeech[resultado.DataView.Count];

            for (int I = 0; I < resultado.DataView.Count; I++)
            {
                registros[I] = new TextToSpeech();
                registros[I].ID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ID"]);
                // A new TextToSpeech must come with a Paragraph object, since its fields are set
                // directly here.
                registros[I].Paragraph.Text = resultado.DataView[I]["Text"].ToString();
                // Language and AvailableLanguages are read without NULL checks; empty list items,
                // as in "", are skipped.
                registros[I].Paragraph.Language = (TextToSpeechLanguage)int.Parse(resultado.DataView[I]["Language"].ToString());

                // Splitting "3;7" gives "3" and "7"; splitting "" gives one empty piece, which is
                // skipped.
                string[] split = resultado.DataView[I]["AvailableLanguages"].ToString().Split(new char[] { ';' });
                foreach (string l in split)
                {
                    if (l.Trim() != "")
                    {
                        TextToSpeechLanguage lang = (TextToSpeechLanguage)int.Parse(l.Trim());
                        // AddAvailableLanguage is called once for each code, in stored order.
                        registros[I].AddAvailableLanguage(lang);
                    }
                }
                
                // Avatar is returned as stored, without prefix or escaping.
                if (!Convert.IsDBNull(resultado.DataView[I]["Avatar"]))
                    registros[I].Avatar = resultado.DataView[I]["Avatar"].ToString();
                // VoiceGender is read with int.Parse, and only when non-NULL.
                if (!Convert.IsDBNull(resultado.DataView[I]["VoiceGender"]))
                    registros[I].VoiceGender = (TTSVoiceGender)int.Parse(resultado.DataView[I]["VoiceGender"].ToString());

                // Same trigger format as for videos.
                if (!Convert.IsDBNull(resultado.DataView[I]["Triggers"]))
                {
                    List<Trigger> triggers = new List<Trigger>();
                    string[] split1 = resultado.DataView[I]["Triggers"].ToString().Split(new char[] { '|' });
                    foreach (string tri in split1)
                    {
                        string[] split2 = tri.Split(new char[] { ';' });
                        if (split2.Length == 5)
                        {
                            Trigger trigger = new Trigger();
                            int result = 0;
                            if (int.TryParse(split2[0], out result))
                                trigger.Position = result;
                            trigger.Sync = (SyncType)int.Parse(split2[1]);
                            trigger.Target = split2[2];
                            trigger.Message = split2[3];
                            trigger.Parameter = split2[4];                                                        
                            triggers.Add(trigger);
                        }
                    }

                    // Triggers is set only when the column is non-NULL.
                    registros[I].Triggers = triggers.ToArray();
                }
            }

            return registros;
        }

        public ContentFeed GetARObjectContentFeed(long ID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetARObjectContentFeed";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(ID.ToString()));

            ContentFeed[] result = new ContentFeed[0];
            ContentFeed feed = new ContentFeed();

            result = prvGetContentFeeds(sentencia);

            if (result.Length > 0)
                feed = result[0];

            return feed;
        }

        private ContentFeed[] prvGetContentFeeds(Sentencia sentencia)
        {
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            ContentFeed[] registros = new ContentFeed[resultado.DataView.Count];

            for (int I = 0; I < resultado.DataView.Count; I++)
            {
                registros[I] = new ContentFeed();
                registros[I].ID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ID"]);
                // FeedUrl has no NULL check and is escaped without a base prefix.
                registros[I].FeedUrl = Uri.EscapeUriString(resultado.DataView[I]["FeedUrl"].ToString());
                if (!Convert.IsDBNull(resultado.DataView[I]["LinkUrl"]))
                    registros[I].LinkUrl = Uri.EscapeUriString(resultado.DataView[I]["LinkUrl"].ToString());
                // int.Parse runs on the cell text, so these columns must hold whole numbers and
                // must not be NULL.
                registros[I].ContentWidth = int.Parse(resultado.DataView[I]["ContentWidth"].ToString());
                registros[I].ContentHeight = int.Parse(resultado.DataView[I]["ContentHeight"].ToString());
            }

            return registros;
        }

        public ContactInfo GetARObjectContactInfo(long ID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetARObjectContactInfo";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(ID.ToString()));

            ContactInfo[] result = new ContactInfo[0];
            ContactInfo contactInfo = new ContactInfo();

            result = prvGetContactsInfo(sentencia);

            if (result.Length > 0)
                contactInfo = result[0];

            return contactInfo;
        }

        private ContactInfo[] prvGetContactsInfo(Sentencia sentencia)
        {
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            ContactInfo[] registros = new ContactInfo[resultado.DataView.Count];

            for (int I = 0; I < resultado.DataView.Count; I++)
            {
                registros[I] = new ContactInfo();
                registros[I].ID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ID"]);
                
                // Items load under the contact-info ID, one query per object.
                registros[I].Items = prvGetContactInfoItems(registros[I].ID);
            }

            return registros;
        }

        private ContactInfoItem[] prvGetContactInfoItems(long contactInfoID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetContactInfoItems";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(contactInfoID.ToString()));

            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            ContactInfoItem[] registros = new ContactInfoItem[resultado.DataView.Count];

            for (int I = 0; I < resultado.DataView.Count; I++)
            {
                registros[I] = new ContactInfoItem();
                registros[I].ID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ID"]);
                // Type is parsed with no NULL check.
                registros[I].Type = (ContactInfoType)Enum.Parse(typeof(ContactInfoType), resultado.DataView[I]["Type"].ToString());
                // Address has no NULL check and is escaped, so a space becomes %20.
                registros[I].Address = Uri.EscapeUriString(resultado.DataView[I]["Address"].ToString());
                if (!Convert.IsDBNull(resultado.DataView[I]["Subject"]))
                    registros[I].Subject = resultado.DataView[I]["Subject"].ToString();
                if (!Convert.IsDBNull(resultado.DataView[I]["Body"]))
                    registros[I].Body = resultado.DataView[I]["Body"].ToString();
            }

            return registros;
        }

        public WebView GetARObjectWebView(long ID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetARObjectWebView";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(ID.ToString()));

            WebView[] result = new WebView[0];
            WebView view = new WebView();

            result = prvGetWebViews(sentencia);

            if (result.Length > 0)
                view = result[0];

            return view;
        }

        private WebView[] prvGetWebViews(Sentencia sentencia)
        {
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            WebView[] registros = new WebView[resultado.DataView.Count];

            for (int I = 0; I < resultado.DataView.Count; I++)
            {
                registros[I] = new WebView();
                registros[I].ID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ID"]);
                // Url is escaped without a base prefix, and only when non-NULL.
                if (!Convert.IsDBNull(resultado.DataView[I]["Url"]))
                    registros[I].Url = Uri.EscapeUriString(resultado.DataView[I]["Url"].ToString());
                if (!Convert.IsDBNull(resultado.DataView[I]["EmbedCode"]))
                    registros[I].EmbedCode = resultado.DataView[I]["EmbedCode"].ToString();
                // IWidth and IHeight are read as ints with no NULL check.
                registros[I].IWidth = _TorveNia.ParsearDato<int>(resultado.DataView[I]["IWidth"]);
                registros[I].IHeight = _TorveNia.ParsearDato<int>(resultado.DataView[I]["IHeight"]);
                // Scale is parsed with no NULL check.
                registros[I].Scale = (WebViewScaleType)Enum.Parse(typeof(WebViewScaleType), resultado.DataView[I]["Scale"].ToString());
                // CheckFBO is cast straight to bool.
                registros[I].CheckFBO = (bool)resultado.DataView[I]["CheckFBO"];
            }

            return registros;
        }

        public Holder GetARObjectHolder(long ID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetARObjectHolder";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(ID.ToString()));

            Holder[] result = new Holder[0];
            Holder obj = new Holder();

            result = prvGetHolders(sentencia);

            if (result.Length > 0)
                obj = result[0];

            return obj;
        }

        private Holder[] prvGetHolders(Sentencia sentencia)
        {
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            Holder[] registros = new Holder[resultado.DataView.Count];

            for (int I = 0; I < resultado.DataView.Count; I++)
            {
                registros[I] = new Holder();
                // Only the ID is read here; every other holder value comes from the shared columns
                // in prvGetARObjects.
                registros[I].ID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ID"]);
            }

            return registros;
        }

        public Assistant GetARObjectAssistant(long ID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetARObjectAssistant";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(ID.ToString()));

            Assistant[] result = new Assistant[0];
            // The fallback Assistant, returned when no row matches.
            Assistant assis = new Assistant();

            result = prvGetAssistants(sentencia);

            if (result.Length > 0)
                assis = result[0];

            return assis;
        }

        /// <summary>
        /// When no assistant matches, this returns the Language of a new Assistant, which is that
        /// type's default value.
        /// </summary>
        public TextToSpeechLanguage GetAssistantLanguage(string assistantID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetAssistantByAssistantID";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            // The lookup key is the text AssistantID, not the numeric row ID that
            // GetARObjectAssistant uses.
            sentencia.AgregarParametro(new Parametro(assistantID, true));

            Assistant[] result = new Assistant[0];
            Assistant assis = new Assistant();

            result = prvGetAssistants(sentencia);

            if (result.Length > 0)
                assis = result[0];

            // Only the language of the first match is used.
            return assis.Language;
        }

        private Assistant[] prvGetAssistants(Sentencia sentencia)
        {
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            Assistant[] registros = new Assistant[resultado.DataView.Count];

            for (int I = 0; I < resultado.DataView.Count; I++)
            {
                registros[I] = new Assistant();
                registros[I].ID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ID"]);
                // AssistantID has no NULL check; a NULL gives "".
                registros[I].AssistantID = resultado.DataView[I]["AssistantID"].ToString();

                if (!Convert.IsDBNull(resultado.DataView[I]["Avatar"]))
                    registros[I].Avatar = resultado.DataView[I]["Avatar"].ToString();

                // Language and VoiceGender are parsed with no NULL check.
                registros[I].Language = (TextToSpeechLanguage)Enum.Parse(typeof(TextToSpeechLanguage), resultado.DataView[I]["Language"].ToString());
                registros[I].VoiceGender = (TTSVoiceGender)Enum.Parse(typeof(TTSVoiceGender), resultado.DataView[I]["VoiceGender"].ToString());
                if (!Convert.IsDBNull(resultado.DataView[I]["WelcomeMessage"]))
                    registros[I].WelcomeMessage = (bool)resultado.DataView[I]["WelcomeMessage"];

                // Unlike the text-to-speech reader, this one checks AvailableLanguages for NULL
                // first.
                if (!Convert.IsDBNull(resultado.DataView[I]["AvailableLanguages"]))
                {
                    string[] split = resultado.DataView[I]["AvailableLanguages"].ToString().Split(new char[] { ';' });
                    foreach (string l in split)
                    {
                        if (l.Trim() != "")
                        {
                            TextToSpeechLanguage lang = (TextToSpeechLanguage)int.Parse(l.Trim());
                            registros[I].AddAvailableLanguage(lang);
                        }
                    }
                }

                // VoicePitch is read as a float only when non-NULL.
                if (!Convert.IsDBNull(resultado.DataView[I]["VoicePitch"]))
                    registros[I].VoicePitch = _TorveNia.ParsearDato<float>(resultado.DataView[I]["VoicePitch"]);
            }

            return registros;
        }

        private ARAction[] prvGetARObjectActions(long arObjectID)
        {
            Sentencia sentencia = new Sentencia();

            sentencia.Nombre = "GetARObjectActions";
            sentencia.Tipo = SentenciaTipo.Select;
            sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            sentencia.AgregarParametro(new Parametro(arObjectID.ToString()));

            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            ARAction[] registros = new ARAction[resultado.DataView.Count];

            for (int I = 0; I < resultado.DataView.Count; I++)
            {
                // No ID is read for actions; only Type, Interactions and Target are filled.
                registros[I] = new ARAction();
                // Type is parsed with no NULL check.
                registros[I].Type = (ARActionType)Enum.Parse(typeof(ARActionType), resultado.DataView[I]["Type"].ToString());
                // Interactions keeps its default when NULL.
                if (!Convert.IsDBNull(resultado.DataView[I]["Interactions"]))
                    registros[I].Interactions = _TorveNia.ParsearDato<int>(resultado.DataView[I]["Interactions"]);
                if (!Convert.IsDBNull(resultado.DataView[I]["Target"]))
                    registros[I].Target = resultado.DataView[I]["Target"].ToString();
            }

            return registros;
        }

        /// <summary>
        /// Each notification also runs a query for its answers.
        /// </summary>
        private ProductNotification[] prvGetProductNotifications(Sentencia sentencia)
        {
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            ProductNotification[] registros = new ProductNotification[resultado.DataView.Count];

            for (int I = 0; I < resultado.DataView.Count; I++)
            {
                registros[I] = new ProductNotification();
                registros[I].ID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ID"]);
                // Type is parsed with no NULL check.
                registros[I].Type = (ProductNotificationType)Enum.Parse(typeof(ProductNotificationType), resultado.DataView[I]["Type"].ToString());
                // Date and ExpirationDate are cast straight to DateTime, so both columns must be
                // filled.
                registros[I].Date = (DateTime)resultado.DataView[I]["Date"];
                registros[I].ExpirationDate = (DateTime)resultado.DataView[I]["ExpirationDate"];
                // Data has no NULL check; a NULL gives "".
                registros[I].Data = resultado.DataView[I]["Data"].ToString();

                // One answers query is run for each notification.
                registros[I].Answers = GetProductNotificationAnswers(registros[I].ID);
            }

            return registros;
        }

        private ProductNotificationAnswer[] prvGetProductNotificationAnswers(Sentencia sentencia)
        {
            DBRespuesta resultado = _TorveNia.SQL(sentencia);
            ProductNotificationAnswer[] registros = new ProductNotificationAnswer[resultado.DataView.Count];

            for (int I = 0; I < resultado.DataView.Count; I++)
            {
                registros[I] = new ProductNotificationAnswer();
                registros[I].ID = _TorveNia.ParsearDato<long>(resultado.DataView[I]["ID"]);
                // Date is cast straight to DateTime and must be non-NULL.
                registros[I].Date = (DateTime)resultado.DataView[I]["Date"];
                registros[I].Data = resultado.DataView[I]["Data"].ToString();
                // Coordinates come back as the stored text and are not parsed to numbers.
                if (!Convert.IsDBNull(resultado.DataView[I]["Latitude"]))
                    registros[I].Latitude = resultado.DataView[I]["Latitude"].ToString();
                if (!Convert.IsDBNull(resultado.DataView[I]["Longitude"]))
                    registros[I].Longitude = resultado.DataView[I]["Longitude"].ToString();
            }

            return registros;
        }

        /// <summary>
        /// Maps the language to the code string used for it. Any value not listed returns "".
        /// </summary>
        public string GetLanguageCode(TextToSpeechLanguage language)
        {
            // Starts empty, so any value without a case returns "".
            string result = "";

            // Each case sets one code and breaks; no case falls through to the next.
            switch (language)
            {
                case TextToSpeechLanguage.Afrikaans:
                    result = "af"; break;
                case TextToSpeechLanguage.Albanian:
                    result = "sq"; break;
                case TextToSpeechLanguage.Amharic:
                    result = "am"; break;
                case TextToSpeechLanguage.Arabic:
                    result = "ar"; break;
                case TextToSpeechLanguage.Armenian:
                    result = "hy"; break;
                case TextToSpeechLanguage.Azerbaijani:
                    result = "az"; break;
                case TextToSpeechLanguage.Basque:
                    result = "eu"; break;
                case TextToSpeechLanguage.Belarusian:
                    result = "be"; break;
                case TextToSpeechLanguage.Bengali:
                    result = "bn"; break;
                case TextToSpeechLanguage.Bihari:
                    result = "bh"; break;
                case TextToSpeechLanguage.Bosnian:
                    result = "bs"; break;
                case TextToSpeechLanguage.Breton:
                    result = "br"; break;
                case TextToSpeechLanguage.Bulgarian:
                    result = "bg"; break;
                case TextToSpeechLanguage.Cambodian:
                    result = "km"; break;
                case TextToSpeechLanguage.Catalan:
                    result = "ca"; break;
                // Both Chinese variants map to codes with a region part rather than a bare
                // two-letter code.
                case TextToSpeechLanguage.Chinese_Simplified:
                    result = "zh-CN"; break;
                case TextToSpeechLanguage.Chinese_Traditional:
                    result = "zh-tW"; break;
                case TextToSpeechLanguage.Corsican:
                    result = "co"; break;
                case TextToSpeechLanguage.Croatian:
                    result = "hr"; break;
                case TextToSpeechLanguage.Czech:
                    result = "cs"; break;
                case TextToSpeechLanguage.Danish:
                    result = "da"; break;
                case TextToSpeechLanguage.Dutch:
                    result = "nl"; break;
                case TextToSpeechLanguage.English:
                    result = "en"; break;
                case TextToSpeechLanguage.Esperanto:
                    result = "eo"; break;
                case TextToSpeechLanguage.Estonian:
                    result = "et"; break;
                case TextToSpeechLanguage.Faroese:
                    result = "fo"; break;
                case TextToSpeechLanguage.Filipino:
                    result = "tl"; break;
                case TextToSpeechLanguage.Finnish:
                    result = "fi"; break;
                case TextToSpeechLanguage.French:
                    result = "fr"; break;
                case TextToSpeechLanguage.Frisian:
                    result = "fy"; break;
                case TextToSpeechLanguage.Galician:
                    result = "gl"; break;
                case TextToSpeechLanguage.Georgian:
                    result = "ka"; break;
                case TextToSpeechLanguage.German:
                    result = "de"; break;
                case TextToSpeechLanguage.Greek:
                    result = "el"; break;
                case TextToSpeechLanguage.Guarani:
                    result = "gn"; break;
                case TextToSpeechLanguage.Gujarati:
                    result = "gu"; break;
                case TextToSpeechLanguage.Hausa:
                    result = "ha"; break;
                case TextToSpeechLanguage.Hebrew:
                    result = "iw"; break;
                case TextToSpeechLanguage.Hindi:
                    result = "hi"; break;
                case TextToSpeechLanguage.Hungarian:
                    result = "hu"; break;
                case TextToSpeechLanguage.Icelandic:
                    result = "is"; break;
                case TextToSpeechLanguage.Indonesian:
                    result = "id"; break;
                case TextToSpeechLanguage.Interlingua:
                    result = "ia"; break;
                case TextToSpeechLanguage.Irish:
                    result = "ga"; break;
                case TextToSpeechLanguage.Italian:
                    result = "it"; break;
                case TextToSpeechLanguage.Japanese:
                    result = "ja"; break;
                case TextToSpeechLanguage.Javanese:
                    result = "jw"; break;
                case TextToSpeechLanguage.Kannada:
                    result = "kn"; break;
                case TextToSpeechLanguage.Kazakh:
                    result = "kk"; break;
                case TextToSpeechLanguage.Kinyarwanda:
                    result = "rw"; break;
                case TextToSpeechLanguage.Kirundi:
                    result = "rn"; break;
                case TextToSpeechLanguage.Korean:
                    result = "ko"; break;
                case TextToSpeechLanguage.Kurdish:
                    result = "ku"; break;
                case TextToSpeechLanguage.Kyrgyz:
                    result = "ky"; break;
                case TextToSpeechLanguage.Laothian:
                    result = "lo"; break;
                case TextToSpeechLanguage.Latin:
                    result = "la"; break;
                case TextToSpeechLanguage.Latvian:
                    result = "lv"; break;
                case TextToSpeechLanguage.Lingala:
                    result = "ln"; break;
                case TextToSpeechLanguage.Lithuanian:
                    result = "lt"; break;
                case TextToSpeechLanguage.Macedonian:
                    result = "mk"; break;
                case TextToSpeechLanguage.Malagasy:
                    result = "mg"; break;
                case TextToSpeechLanguage.Malay:
                    result = "ms"; break;
                case TextToSpeechLanguage.Malayalam:
                    result = "ml"; break;
                case TextToSpeechLanguage.Maltese:
                    result = "mt"; break;
                case TextToSpeechLanguage.Maori:
                    result = "mi"; break;
                case TextToSpeechLanguage.Marathi:
                    result = "mr"; break;
                case TextToSpeechLanguage.Moldavian:
                    result = "mo"; break;
                case TextToSpeechLanguage.Mongolian:
                    result = "mn"; break;
                // Montenegrin maps to a region-qualified code, so it stays distinct from Serbian's
                // "sr".
                case TextToSpeechLanguage.Montenegrin:
                    result = "sr-ME"; break;
                case TextToSpeechLanguage.Nepali:
                    result = "ne"; break;
                case TextToSpeechLanguage.Norwegian:
                    result = "no"; break;
                case TextToSpeechLanguage.Norwegian_Nynorsk:
                    result = "nn"; break;
                case TextToSpeechLanguage.Occitan:
                    result = "oc"; break;
                case TextToSpeechLanguage.Oriya:
                    result = "or"; break;
                case TextToSpeechLanguage.Oromo:
                    result = "om"; break;
                case TextToSpeechLanguage.Pashto:
                    result = "ps"; break;
                case TextToSpeechLanguage.Persian:
                    result = "fa"; break;
                case TextToSpeechLanguage.Polish:
                    result = "pl"; break;
                // Each Portuguese variant has its own region suffix.
                case TextToSpeechLanguage.Portuguese_Brazil:
                    result = "pt-BR"; break;
                case TextToSpeechLanguage.Portuguese_Portugal:
                    result = "pt-PT"; break;
                case TextToSpeechLanguage.Punjabi:
                    result = "pa"; break;
                case TextToSpeechLanguage.Quechua:
                    result = "qu"; break;
                case TextToSpeechLanguage.Romanian:
                    result = "ro"; break;
                case TextToSpeechLanguage.Romansh:
                    result = "rm"; break;
                case TextToSpeechLanguage.Russian:
                    result = "ru"; break;
                case TextToSpeechLanguage.Scots_Gaelic:
                    result = "gd"; break;
                case TextToSpeechLanguage.Serbian:
                    result = "sr"; break;
                case TextToSpeechLanguage.Serbo_Croatian:
                    result = "sh"; break;
                case TextToSpeechLanguage.Sesotho:
                    result = "st"; break;
                case TextToSpeechLanguage.Shona:
                    result = "sn"; break;
                case TextToSpeechLanguage.Sindhi:
                    result = "sd"; break;
                case TextToSpeechLanguage.Sinhalese:
                    result = "si"; break;
                case TextToSpeechLanguage.Slovak:
                    result = "sk"; break;
                case TextToSpeechLanguage.Slovenian:
                    result = "sl"; break;
                case TextToSpeechLanguage.Somali:
                    result = "so"; break;
                // Spanish maps to "es-ES"; SpanishLA, at the end of the switch, maps to "es-LA".
                case TextToSpeechLanguage.Spanish:
                    result = "es-ES"; break;
                case TextToSpeechLanguage.Sundanese:
                    result = "su"; break;
                case TextToSpeechLanguage.Swahili:
                    result = "sw"; break;
                case TextToSpeechLanguage.Swedish:
                    result = "sv"; break;
                case TextToSpeechLanguage.Tajik:
                    result = "tg"; break;
                case TextToSpeechLanguage.Tamil:
                    result = "ta"; break;
                case TextToSpeechLanguage.Tatar:
                    result = "tt"; break;
                case TextToSpeechLanguage.Telugu:
                    result = "te"; break;
                case TextToSpeechLanguage.Thai:
                    result = "th"; break;
                case TextToSpeechLanguage.Tigrinya:
                    result = "ti"; break;
                case TextToSpeechLanguage.Tonga:
                    result = "to"; break;
                case TextToSpeechLanguage.Turkish:
                    result = "tr"; break;
                case TextToSpeechLanguage.Turkmen:
                    result = "tk"; break;
                case TextToSpeechLanguage.Twi:
                    result = "tw"; break;
                case TextToSpeechLanguage.Uighur:
                    result = "ug"; break;
                case TextToSpeechLanguage.Ukrainian:
                    result = "uk"; break;
                case TextToSpeechLanguage.Urdu:
                    result = "ur"; break;
                case TextToSpeechLanguage.Uzbek:
                    result = "uz"; break;
                case TextToSpeechLanguage.Vietnamese:
                    result = "vi"; break;
                case TextToSpeechLanguage.Welsh:
                    result = "cy"; break;
                case TextToSpeechLanguage.Xhosa:
                    result = "xh"; break;
                case TextToSpeechLanguage.Yiddish:
                    result = "yi"; break;
                case TextToSpeechLanguage.Yoruba:
                    result = "yo"; break;
                case TextToSpeechLanguage.Zulu:
                    result = "zu"; break;
                // The last case. A language added to the enum needs its own case here, or it
                // returns "".
                case TextToSpeechLanguage.SpanishLA:
                    result = "es-LA"; break;
            }

            // Never null: either a code from a case or the starting "".
            return result;
        }

        #endregion
		#endregion
    }
}
