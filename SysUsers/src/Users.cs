/*
 * Provides data access for users, plans, advertisings and device registrations over one shared
 * Data object. Every method builds a Sentencia identified by Nombre, adds its values in order with
 * AgregarParametro, copies the shared object's transaction flag and runs it through SQL. Reads go
 * through private mappers that turn each result row into an object, and single-item getters return
 * the first row or a freshly constructed empty object, never null. Mapping a user loads its plan,
 * and mapping a plan loads its advertisings, so one read fans out into further statements.
 * Passwords become lowercase MD5 hex before InsertUser and ModifyUser send them.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Data;

using System.IO;
using System.Xml.Serialization;

using TorveNia;

namespace SysUsers
{
	/// <summary>
	/// Summary description for Users
	/// </summary>
	public class Users : IDisposable
	{
		/// <summary>
		/// Set only by the string-based constructor; the ref constructor leaves it null.
		/// </summary>
		private string _ConnectionString;
        /// <summary>
        /// The single Data object that every method runs its statements on and reads
        /// EstaEnTransaccion from, so all calls through one Users instance share its transaction
        /// state.
        /// </summary>
        private Data _TorveNia = null;

        /// <summary>
        /// Disposes the Data object even when it came from the ref constructor, so disposing this
        /// instance also disposes a Data the caller passed in and may still hold.
        /// </summary>
        public void Dispose()
        {
			_TorveNia.Dispose();
        }

        /// <summary>
        /// Adopts the caller's Data instead of creating one, so statements here join whatever
        /// transaction that object is in; data is never reassigned, so the caller's variable stays
        /// unchanged.
        /// </summary>
        public Users(ref Data data)
        {
            _TorveNia = data;
        }
        /// <summary>
        /// Builds its own Data from the connection string and database type, which Dispose later
        /// releases.
        /// </summary>
        public Users(string connectionString, DBTipo databaseType)
        {
            _ConnectionString = connectionString;
            _TorveNia = new Data(_ConnectionString, databaseType);
        }

		#region Funciones de Encriptación
		
		/// <summary>
		/// Returns the MD5 digest of the UTF-8 bytes of texto as 32 lowercase hex characters, two
		/// for each of the 16 digest bytes; a null texto makes GetBytes throw.
		/// </summary>
		public string EncryptMD5(string texto)
		{
			// A new MD5 instance is created and disposed on every call.
			using (MD5 md5Hash = MD5.Create())
			{
				// Convert the input string to a byte array and compute the hash.
				return GetMd5Hash(md5Hash, texto);
			}
		}

		static string GetMd5Hash(MD5 md5Hash, string input) 
		{
			byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

			StringBuilder sBuilder = new StringBuilder();

			// Loop through each byte of the hashed data 
			// and format each one as a hexadecimal string.
			for (int i = 0; i < data.Length; i++)
			{
				// x2 pads each byte to two lowercase digits, so a byte of 10 becomes 0a and one of
				// 255 becomes ff; without the padding the string length would vary.
				sBuilder.Append(data[i].ToString("x2"));
			}

			// Return the hexadecimal string.
			return sBuilder.ToString();
		}
		#endregion
		#region Metodos para DeviceRegistration

		/// <summary>
		/// Runs the per-project count statement and reads the first column of the first row as a
		/// long.
		/// </summary>
		public long GetDevicesRegistrationsPerProjectCount(long projectID)
		{
			Sentencia sentencia = new Sentencia();
			sentencia.Nombre = "GetDevicesRegistrationsPerProjectCount";
			sentencia.Tipo = SentenciaTipo.Select;
			// The flag is copied when the statement is built, so it joins a transaction open on
			// the shared Data at that moment; every method here does the same.
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			// Parametro pairs a value's text with a flag: names, emails, passwords and dates use
			// true, while numbers, 0/1 booleans and the bare word null use false. Values carry no
			// names, so their order alone pairs them with the statement's inputs.
			sentencia.AgregarParametro(new Parametro(projectID.ToString(), false));
            DBRespuesta respuesta = _TorveNia.SQL(sentencia);

			long result = 0;

			// An empty result leaves the count at 0 instead of indexing a missing row.
			if (respuesta.DataView.Count > 0)
			{
				result = _TorveNia.ParsearDato<long>(respuesta.DataView[0][0]);
			}

			return result;
		}

		/// <summary>
		/// Same as the per-project count, filtered by product ID instead.
		/// </summary>
		public long GetDevicesRegistrationsPerProductCount(long productID)
		{
			Sentencia sentencia = new Sentencia();
			sentencia.Nombre = "GetDevicesRegistrationsPerProductCount";
			sentencia.Tipo = SentenciaTipo.Select;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			sentencia.AgregarParametro(new Parametro(productID.ToString(), false));
            DBRespuesta respuesta = _TorveNia.SQL(sentencia);

			long result = 0;

			if (respuesta.DataView.Count > 0)
			{
				result = _TorveNia.ParsearDato<long>(respuesta.DataView[0][0]);
			}

			return result;
		}

		/// <summary>
		/// Counts all registrations; takes no parameter, otherwise identical to the filtered
		/// counts.
		/// </summary>
		public long GetDevicesRegistrationsCount()
		{
			Sentencia sentencia = new Sentencia();
			sentencia.Nombre = "GetDevicesRegistrationsCount";
			sentencia.Tipo = SentenciaTipo.Select;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
            DBRespuesta respuesta = _TorveNia.SQL(sentencia);

			long result = 0;

			if (respuesta.DataView.Count > 0)
			{
				result = _TorveNia.ParsearDato<long>(respuesta.DataView[0][0]);
			}

			return result;
		}

		/// <summary>
		/// Passes shortData true, so these registrations carry no DeviceID, unlike the per-project
		/// and per-product lists.
		/// </summary>
		public DeviceRegistration[] GetDevicesRegistrations()
		{
			Sentencia sentencia = new Sentencia();
			sentencia.Nombre = "GetDevicesRegistrations";
			sentencia.Tipo = SentenciaTipo.Select;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;

			return prvGetDevicesRegistrations(sentencia, true);
		}

		/// <summary>
		/// Passes shortData false, so each registration also carries its DeviceID.
		/// </summary>
		public DeviceRegistration[] GetDevicesRegistrationsPerProject(long projectID)
		{
			Sentencia sentencia = new Sentencia();
			sentencia.Nombre = "GetDevicesRegistrationsPerProject";
			sentencia.Tipo = SentenciaTipo.Select;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			sentencia.AgregarParametro(new Parametro(projectID.ToString(), false));

			return prvGetDevicesRegistrations(sentencia, false);
		}

		/// <summary>
		/// Like GetDevicesRegistrationsPerProject but filtered by product; DeviceID is included.
		/// </summary>
		public DeviceRegistration[] GetDevicesRegistrationsPerProduct(long productID)
		{
			Sentencia sentencia = new Sentencia();
			sentencia.Nombre = "GetDevicesRegistrationsPerProduct";
			sentencia.Tipo = SentenciaTipo.Select;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			sentencia.AgregarParametro(new Parametro(productID.ToString(), false));

			return prvGetDevicesRegistrations(sentencia, false);
		}

        /// <summary>
        /// Selects the row by DeviceID and ProductID; the registration's ID is not sent.
        /// </summary>
        public void DeleteDeviceRegistration(DeviceRegistration deviceRegistration)
        {
            Sentencia sentencia = new Sentencia();
            sentencia.Nombre = "DeleteDeviceRegistration";
            sentencia.Tipo = SentenciaTipo.Delete;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			sentencia.AgregarParametro(new Parametro(deviceRegistration.DeviceID, true));
			sentencia.AgregarParametro(new Parametro(deviceRegistration.ProductID.ToString(), false));
            _TorveNia.SQL(sentencia);
        }

        public void InsertDeviceRegistration(DeviceRegistration deviceRegistration)
        {
            Sentencia sentencia = new Sentencia();
            sentencia.Nombre = "InsertDeviceRegistration";
            sentencia.Tipo = SentenciaTipo.Insert;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			// Values go in the order date, device, product, latitude, longitude. The date is
			// written as a four-digit year, month and day with no separators, a space, then
			// 24-hour time.
			sentencia.AgregarParametro(new Parametro(deviceRegistration.Date.ToString("yyyyMMdd HH:mm:ss"), true));
			sentencia.AgregarParametro(new Parametro(deviceRegistration.DeviceID, true));

			sentencia.AgregarParametro(new Parametro(deviceRegistration.ProductID.ToString(), false));

			// Only the empty string becomes the bare null; any other Latitude, null included, is
			// passed as given with the text flag. prvGetDevicesRegistrations leaves Latitude unset
			// when it reads a null back.
			if (deviceRegistration.Latitude != "")
			{
				sentencia.AgregarParametro(new Parametro(deviceRegistration.Latitude, true));
			}
			else
			{
				sentencia.AgregarParametro(new Parametro("null", false));
			}

			// Longitude follows the same rule as Latitude.
			if (deviceRegistration.Longitude != "")
			{
				sentencia.AgregarParametro(new Parametro(deviceRegistration.Longitude, true));
			}
			else
			{
				sentencia.AgregarParametro(new Parametro("null", false));
			}

            _TorveNia.SQL(sentencia);
        }
		#endregion

		#region Metodos para Usuarios

		/// <summary>
		/// Looks the user up by name and password through GetUsers, sending the password exactly as
		/// given without EncryptMD5, although InsertUser and ModifyUser store its MD5 hex. With no
		/// matching row it returns a new User; InsertUser treats a Person.ID not above 0 on such a
		/// result as no match.
		/// </summary>
		public User AuthenticateUser(string userName, string password)
		{
			Sentencia sentencia = new Sentencia();
			sentencia.Nombre = "GetUserByCredentials";
			sentencia.Tipo = SentenciaTipo.Select;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			sentencia.AgregarParametro(new Parametro(userName, true));
			sentencia.AgregarParametro(new Parametro(password, true));

			// The empty array is replaced at once by GetUsers' result; result starts as a new User
			// so the method always returns an object.
			User[] userArray = new User[0];
			User result = new User();

			userArray = GetUsers(sentencia);

			if (userArray.Length > 0)
			{
				result = userArray[0];
			}
			return result;
		}

		/// <summary>
		/// enabled is sent as 1 or 0 through Convert.ToInt32.
		/// </summary>
		public void EnableUser(long userID, bool enabled)
		{
			Sentencia sentencia = new Sentencia();
			sentencia.Nombre = "EnableUser";
			sentencia.Tipo = SentenciaTipo.Update;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			sentencia.AgregarParametro(new Parametro(userID.ToString(), false));
			sentencia.AgregarParametro(new Parametro(Convert.ToInt32(enabled).ToString(), false));
			_TorveNia.SQL(sentencia);
		}

		public void ValidateUserEmail(long userID)
		{
			Sentencia sentencia = new Sentencia();
			sentencia.Nombre = "ValidateUserEmail";
			sentencia.Tipo = SentenciaTipo.Update;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			sentencia.AgregarParametro(new Parametro(userID.ToString(), false));

			_TorveNia.SQL(sentencia);
		}
		
		/// <summary>
		/// Runs as an Insert-type statement and passes password exactly as given, without the
		/// EncryptMD5 step that InsertUser and ModifyUser apply, so the caller decides what form
		/// reaches the statement.
		/// </summary>
		public void ModifyUserPassword(long userID, string password)
		{
			Sentencia sentencia = new Sentencia();
			sentencia.Nombre = "ModifyUserPassword";
			sentencia.Tipo = SentenciaTipo.Insert;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			sentencia.AgregarParametro(new Parametro(userID.ToString(), false));
			sentencia.AgregarParametro(new Parametro(password, true));

			_TorveNia.SQL(sentencia);
		}

        public void DeletePlan(long ID)
        {
            Sentencia sentencia = new Sentencia();
            sentencia.Nombre = "DeletePlan";
            sentencia.Tipo = SentenciaTipo.Delete;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			sentencia.AgregarParametro(new Parametro(ID.ToString(), false));
			_TorveNia.SQL(sentencia);
        }

        /// <summary>
        /// Plan fields go in a fixed order that UpdatePlan repeats after a leading ID.
        /// </summary>
        public void InsertPlan(Plan plan)
        {
            Sentencia sentencia = new Sentencia();
            sentencia.Nombre = "InsertPlan";
            sentencia.Tipo = SentenciaTipo.Insert;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			sentencia.AgregarParametro(new Parametro(plan.Name, true));
			// Interval is sent as its enum's integer value; every bool further down is sent as 1
			// or 0.
			sentencia.AgregarParametro(new Parametro(((int)plan.Interval).ToString(), false));
			sentencia.AgregarParametro(new Parametro(plan.MaxProductCount.ToString(), false));
			sentencia.AgregarParametro(new Parametro(plan.MaxProjects.ToString(), false));
			sentencia.AgregarParametro(new Parametro(plan.MaxProducts.ToString(), false));
			sentencia.AgregarParametro(new Parametro(plan.MaxMarkersPerProduct.ToString(), false));
			sentencia.AgregarParametro(new Parametro(plan.MaxImageSize.ToString(), false));
			sentencia.AgregarParametro(new Parametro(plan.MaxVideoSize.ToString(), false));
			sentencia.AgregarParametro(new Parametro(plan.MaxAsset3DSize.ToString(), false));
			sentencia.AgregarParametro(new Parametro(plan.MaxWorkspaceSize.ToString(), false));
			sentencia.AgregarParametro(new Parametro(plan.MaxTTSChars.ToString(), false));
			// Price is formatted in the current culture and any comma becomes a dot, so 9,99 under
			// a comma-decimal culture is sent as 9.99.
			sentencia.AgregarParametro(new Parametro(plan.Price.ToString().Replace(',', '.'), false));
			sentencia.AgregarParametro(new Parametro(Convert.ToInt32(plan.ChangeScope).ToString(), false));
			sentencia.AgregarParametro(new Parametro(Convert.ToInt32(plan.ChangeAds).ToString(), false));
			sentencia.AgregarParametro(new Parametro(Convert.ToInt32(plan.DevicesLocations).ToString(), false));
			sentencia.AgregarParametro(new Parametro(plan.ContentFeedMaxQuality.ToString(), false));
			sentencia.AgregarParametro(new Parametro(Convert.ToInt32(plan.ProductNotifications).ToString(), false));
			sentencia.AgregarParametro(new Parametro(Convert.ToInt32(plan.ProductFX).ToString(), false));
			sentencia.AgregarParametro(new Parametro(Convert.ToInt32(plan.ProductLocation).ToString(), false));
			sentencia.AgregarParametro(new Parametro(Convert.ToInt32(plan.Immersion).ToString(), false));
			sentencia.AgregarParametro(new Parametro(Convert.ToInt32(plan.MixedReality).ToString(), false));
			sentencia.AgregarParametro(new Parametro(Convert.ToInt32(plan.ProximityMarketing).ToString(), false));
            _TorveNia.SQL(sentencia);
        }

        /// <summary>
        /// Sends the same values in the same order as InsertPlan, preceded by the plan ID; a field
        /// added to one of the two must go into the other at the same position.
        /// </summary>
        public void UpdatePlan(Plan plan)
        {
            Sentencia sentencia = new Sentencia();
            sentencia.Nombre = "UpdatePlan";
            sentencia.Tipo = SentenciaTipo.Update;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			sentencia.AgregarParametro(new Parametro(plan.ID.ToString(), false));
			sentencia.AgregarParametro(new Parametro(plan.Name, true));
			sentencia.AgregarParametro(new Parametro(((int)plan.Interval).ToString(), false));
			sentencia.AgregarParametro(new Parametro(plan.MaxProductCount.ToString(), false));
			sentencia.AgregarParametro(new Parametro(plan.MaxProjects.ToString(), false));
			sentencia.AgregarParametro(new Parametro(plan.MaxProducts.ToString(), false));
			sentencia.AgregarParametro(new Parametro(plan.MaxMarkersPerProduct.ToString(), false));
			sentencia.AgregarParametro(new Parametro(plan.MaxImageSize.ToString(), false));
			sentencia.AgregarParametro(new Parametro(plan.MaxVideoSize.ToString(), false));
			sentencia.AgregarParametro(new Parametro(plan.MaxAsset3DSize.ToString(), false));
			sentencia.AgregarParametro(new Parametro(plan.MaxWorkspaceSize.ToString(), false));
			sentencia.AgregarParametro(new Parametro(plan.MaxTTSChars.ToString(), false));
			sentencia.AgregarParametro(new Parametro(plan.Price.ToString().Replace(',', '.'), false));
			sentencia.AgregarParametro(new Parametro(Convert.ToInt32(plan.ChangeScope).ToString(), false));
			sentencia.AgregarParametro(new Parametro(Convert.ToInt32(plan.ChangeAds).ToString(), false));
			sentencia.AgregarParametro(new Parametro(Convert.ToInt32(plan.DevicesLocations).ToString(), false));
			sentencia.AgregarParametro(new Parametro(plan.ContentFeedMaxQuality.ToString(), false));
			sentencia.AgregarParametro(new Parametro(Convert.ToInt32(plan.ProductNotifications).ToString(), false));
			sentencia.AgregarParametro(new Parametro(Convert.ToInt32(plan.ProductFX).ToString(), false));
			sentencia.AgregarParametro(new Parametro(Convert.ToInt32(plan.ProductLocation).ToString(), false));
			sentencia.AgregarParametro(new Parametro(Convert.ToInt32(plan.Immersion).ToString(), false));
			sentencia.AgregarParametro(new Parametro(Convert.ToInt32(plan.MixedReality).ToString(), false));
			sentencia.AgregarParametro(new Parametro(Convert.ToInt32(plan.ProximityMarketing).ToString(), false));
			_TorveNia.SQL(sentencia);
        }

		/// <summary>
		/// Returns every plan; prvGetPlans builds each element as a UserPlan but fills only the
		/// plan fields.
		/// </summary>
		public Plan[] GetPlans()
		{
			Sentencia sentencia = new Sentencia();
			sentencia.Nombre = "GetPlans";
			sentencia.Tipo = SentenciaTipo.Select;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			return prvGetPlans(sentencia);
		}
		/// <summary>
		/// Returns the first matching row, or a new Plan when the ID matches nothing.
		/// </summary>
		public Plan GetPlan(long ID)
		{
			Sentencia sentencia = new Sentencia();
			sentencia.Nombre = "GetPlan";
			sentencia.Tipo = SentenciaTipo.Select;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			sentencia.AgregarParametro(new Parametro(ID.ToString(), false));
			Plan[] planesArray = new Plan[0];
			Plan result = new Plan();

			planesArray = prvGetPlans(sentencia);

			if (planesArray.Length > 0)
			{
				result = planesArray[0];
			}
			return result;
		}
		/// <summary>
		/// Reads a user's plan through prvGetUsersPlans, which also loads its advertisings; a new
		/// UserPlan is returned when the user has none. GetUsers calls this once for every user
		/// row.
		/// </summary>
		public UserPlan GetUserPlan(long userID)
		{
			Sentencia sentencia = new Sentencia();
			sentencia.Nombre = "GetUserPlan";
			sentencia.Tipo = SentenciaTipo.Select;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			sentencia.AgregarParametro(new Parametro(userID.ToString(), false));
			UserPlan[] planesArray = new UserPlan[0];
			UserPlan result = new UserPlan();

			planesArray = prvGetUsersPlans(sentencia);

			if (planesArray.Length > 0)
			{
				result = planesArray[0];
			}
			return result;
		}

		/// <summary>
		/// Rejects a second user with the same email, then inserts and returns the statement's
		/// scalar result parsed as a long.
		/// </summary>
		public long InsertUser(User user, bool readOnly)
		{
			// GetUserByEmail returns an empty User on no match, whose Person.ID is not above 0;
			// any found row stops the insert with an exception. The lookup also loads that user's
			// plan.
			User usuarioObtenido = GetUserByEmail(user.Person.Email);

			if (usuarioObtenido.Person.ID > 0)
			{
				throw new Exception("Error: User email already exists. ");
			}

			Sentencia sentencia = new Sentencia();
			sentencia.Nombre = "InsertUser";
			sentencia.Tipo = SentenciaTipo.Insert;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			sentencia.AgregarParametro(new Parametro(user.Person.Name, true));
			// A BirthDate left at DateTime.MinValue, the default of an unset DateTime, is sent as
			// null.
			if (user.Person.BirthDate > DateTime.MinValue)
			{
				sentencia.AgregarParametro(new Parametro(user.Person.BirthDate.ToString("yyyyMMdd HH:mm:ss"), true));
			}
			else
			{
				sentencia.AgregarParametro(new Parametro("null", false));
			}
			sentencia.AgregarParametro(new Parametro(user.Person.Email, true));
			// A null, empty or whitespace-only Mobile is sent as null; other values are sent
			// untrimmed.
			if (user.Person.Mobile != null && user.Person.Mobile.Trim() != "")
			{
				sentencia.AgregarParametro(new Parametro(user.Person.Mobile, true));
			}
			else
			{
				sentencia.AgregarParametro(new Parametro("null", false));
			}
			sentencia.AgregarParametro(new Parametro(user.Credentials.UserName, true));
			// Only the MD5 hex of the password is sent; a null Credentials already throws at the
			// user name, and a null Password throws inside EncryptMD5.
			sentencia.AgregarParametro(new Parametro(EncryptMD5(user.Credentials.Password), true));
			sentencia.AgregarParametro(new Parametro(Convert.ToInt32(user.Person.Enabled).ToString(), false));
			sentencia.AgregarParametro(new Parametro("0", false));
			sentencia.AgregarParametro(new Parametro(user.Company, true));
			// readOnly comes from the argument, not from the user object, and is sent as 1 or 0.
			sentencia.AgregarParametro(new Parametro(Convert.ToInt32(readOnly).ToString(), false));
			// Referrer is sent as null when null or empty; unlike Mobile, a whitespace-only value
			// is kept.
			if (user.Referrer != null && user.Referrer != "")
			{
				sentencia.AgregarParametro(new Parametro(user.Referrer, true));
			}
			else
			{
				sentencia.AgregarParametro(new Parametro("null", false));
			}
			DBRespuesta respuesta = _TorveNia.SQL(sentencia);

			// long.Parse throws when Scalar is null or not an integer string, so a statement that
			// returns nothing fails here after the insert has already run.
			return long.Parse(respuesta.Scalar);
		}

		/// <summary>
		/// Updates personal data selected by Person.ID; values go in the order ID, name, email,
		/// password, birth date, mobile, company, referrer, which differs from InsertUser's order.
		/// </summary>
		public void ModifyUser(User user)
		{
			Sentencia sentencia = new Sentencia();
			sentencia.Nombre = "ModifyUser";
			sentencia.Tipo = SentenciaTipo.Update;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			sentencia.AgregarParametro(new Parametro(user.Person.ID.ToString(), false));
			sentencia.AgregarParametro(new Parametro(user.Person.Name, true));
			sentencia.AgregarParametro(new Parametro(user.Person.Email, true));

			// With no Credentials or no password, the bare null fills the password slot; otherwise
			// the MD5 hex of the new password is sent.
			if (user.Credentials != null && user.Credentials.Password != null && user.Credentials.Password != "")
			{
				sentencia.AgregarParametro(new Parametro(EncryptMD5(user.Credentials.Password), true));
			}
			else
			{
				sentencia.AgregarParametro(new Parametro("null", false));
			}

			if (user.Person.BirthDate > DateTime.MinValue)
			{
				sentencia.AgregarParametro(new Parametro(user.Person.BirthDate.ToString("yyyyMMdd HH:mm:ss"), true));
			}
			else
			{
				sentencia.AgregarParametro(new Parametro("null", false));
			}

			if (user.Person.Mobile != null && user.Person.Mobile.Trim() != "")
			{
				sentencia.AgregarParametro(new Parametro(user.Person.Mobile, true));
			}
			else
			{
				sentencia.AgregarParametro(new Parametro("null", false));
			}
			sentencia.AgregarParametro(new Parametro(user.Company, true));
			if (user.Referrer != null && user.Referrer != "")
			{
				sentencia.AgregarParametro(new Parametro(user.Referrer, true));
			}
			else
			{
				sentencia.AgregarParametro(new Parametro("null", false));
			}

			_TorveNia.SQL(sentencia);
		}

		/// <summary>
		/// Takes enabled state, plan ID and read-only flag from the arguments rather than from the
		/// user; only ID, name, email, mobile, Type and Referrer come from user.
		/// </summary>
		public void ModifyUserAdministrative(User user, bool enabled, long planID, bool readOnly)
		{
			Sentencia sentencia = new Sentencia();
			sentencia.Nombre = "ModifyUserAdministrative";
			sentencia.Tipo = SentenciaTipo.Update;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			sentencia.AgregarParametro(new Parametro(user.Person.ID.ToString(), false));
			sentencia.AgregarParametro(new Parametro(user.Person.Name, true));
			sentencia.AgregarParametro(new Parametro(user.Person.Email, true));
			// Mobile is sent as given here, without the null-or-blank check that InsertUser and
			// ModifyUser apply.
			sentencia.AgregarParametro(new Parametro(user.Person.Mobile, true));
			sentencia.AgregarParametro(new Parametro(Convert.ToInt32(enabled).ToString(), false));

			sentencia.AgregarParametro(new Parametro(planID.ToString(), false)); 
			// User types are mapped explicitly to the strings 1 to 5; a Type outside these five
			// cases leaves userType empty, and the empty string is sent.
			string userType = "";
			switch (user.Type)
			{
				case UserType.Starter:
					userType = "1";
					break;
                case UserType.Standard:
					userType = "2";
					break;
				case UserType.Premium:
					userType = "3";
					break;
				case UserType.Administrator:
					userType = "4";
					break;
				case UserType.Manager:
					userType = "5";
					break;
			}
			sentencia.AgregarParametro(new Parametro(userType, false));
			sentencia.AgregarParametro(new Parametro(Convert.ToInt32(readOnly).ToString(), false));

			if (user.Referrer != null && user.Referrer != "")
			{
				sentencia.AgregarParametro(new Parametro(user.Referrer, true));
			}
			else
			{
				sentencia.AgregarParametro(new Parametro("null", false));
			}

			_TorveNia.SQL(sentencia);
		}

		/// <summary>
		/// Looks up by login; returns a new User when nothing matches, like the other single-user
		/// getters.
		/// </summary>
		public User GetUser(string login)
		{
			Sentencia sentencia = new Sentencia();
			sentencia.Nombre = "GetUserByLogin";
			sentencia.Tipo = SentenciaTipo.Select;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			sentencia.AgregarParametro(new Parametro(login, true));
			User[] userArray = new User[0];
			User result = new User();

			userArray = GetUsers(sentencia);

			if (userArray.Length > 0)
			{
				result = userArray[0];
			}
			return result;
		}

		/// <summary>
		/// Used by InsertUser for its duplicate check; when several users share the email, the
		/// first row returned wins.
		/// </summary>
		public User GetUserByEmail(string email)
		{
			Sentencia sentencia = new Sentencia();
			sentencia.Nombre = "GetUserByEmail";
			sentencia.Tipo = SentenciaTipo.Select;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			sentencia.AgregarParametro(new Parametro(email, true));
			User[] userArray = new User[0];
			User result = new User();

			userArray = GetUsers(sentencia);

			if (userArray.Length > 0)
			{
				result = userArray[0];
			}
			return result;
		}

		/// <summary>
		/// Looks up by numeric ID; an unknown ID yields a new User, not null.
		/// </summary>
		public User GetUser(long ID)
		{
			Sentencia sentencia = new Sentencia();
			sentencia.Nombre = "GetUser";
			sentencia.Tipo = SentenciaTipo.Select;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			sentencia.AgregarParametro(new Parametro(ID.ToString(), false));
			User[] userArray = new User[0];
			User result = new User();

			userArray = GetUsers(sentencia);

			if (userArray.Length > 0)
			{
				result = userArray[0];
			}
			return result;
		}

		/// <summary>
		/// Filtered listing: type is sent as its enum integer, email and mobile as text, typeStart
		/// as a number, in that order; what each filter matches is decided by the statement.
		/// </summary>
		public User[] GetUsers(UserType type, string email, string mobile, int typeStart)
		{
			Sentencia sentencia = new Sentencia();
			sentencia.Nombre = "GetUsers";
			sentencia.Tipo = SentenciaTipo.Select;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			sentencia.AgregarParametro(new Parametro(((int)type).ToString(), false));
			sentencia.AgregarParametro(new Parametro(email, true));
			sentencia.AgregarParametro(new Parametro(mobile, true));
			sentencia.AgregarParametro(new Parametro(typeStart.ToString(), false));

			return GetUsers(sentencia);
		}

		/// <summary>
		/// Maps every row into a User and runs GetUserPlan for each one, which in turn runs
		/// GetUserPlanAdvertisings for each plan row found, so n users cost at least n further
		/// statements plus one per plan row.
		/// </summary>
		private User[] GetUsers(Sentencia sentencia)
		{
			DBRespuesta respuesta = _TorveNia.SQL(sentencia);
			User[] users = new User[respuesta.DataView.Count];

			for (int i = 0; i < respuesta.DataView.Count; i++)
			{
				users[i] = new User();
				// ID, Name, Email and Type are read without a DBNull check; a null Type turns into
				// an empty string that Enum.Parse rejects with an exception.
				users[i].Person.ID = _TorveNia.ParsearDato<long>(respuesta.DataView[i]["ID"]);
				users[i].Person.Name = _TorveNia.ParsearDato<string>(respuesta.DataView[i]["Name"]);
				users[i].Person.Email = _TorveNia.ParsearDato<string>(respuesta.DataView[i]["Email"]);
				users[i].Type = (UserType)Enum.Parse(typeof(UserType), respuesta.DataView[i]["Type"].ToString());
                // Runs a further statement for each row while the loop is still reading respuesta.
                users[i].Plan= GetUserPlan(users[i].Person.ID); 

				if (!Convert.IsDBNull(respuesta.DataView[i]["BirthDate"]))
				{
					// BirthDate is unboxed directly, so the column must hold a DateTime; a null
					// leaves the MinValue default that InsertUser and ModifyUser write as no date.
					users[i].Person.BirthDate = (DateTime)respuesta.DataView[i]["BirthDate"];
				}
				
				if (!Convert.IsDBNull(respuesta.DataView[i]["Mobile"]))
				{
					users[i].Person.Mobile = _TorveNia.ParsearDato<string>(respuesta.DataView[i]["Mobile"]);
				}

				if (!Convert.IsDBNull(respuesta.DataView[i]["UserName"]))
				{
					// Credentials are created only when UserName is present, otherwise the
					// property stays as new User() left it; the Enabled column goes to
					// Credentials.Enabled, never to Person.Enabled.
					users[i].Credentials = new Credentials();
					users[i].Credentials.UserName = _TorveNia.ParsearDato<string>(respuesta.DataView[i]["UserName"]);

					if (!Convert.IsDBNull(respuesta.DataView[i]["Enabled"]))
					{
						users[i].Credentials.Enabled = (bool)respuesta.DataView[i]["Enabled"];
					}
				}

				if (!Convert.IsDBNull(respuesta.DataView[i]["Company"]))
				{
					users[i].Company = _TorveNia.ParsearDato<string>(respuesta.DataView[i]["Company"]);
				}

				if (!Convert.IsDBNull(respuesta.DataView[i]["Referrer"]))
				{
					users[i].Referrer = _TorveNia.ParsearDato<string>(respuesta.DataView[i]["Referrer"]);
				}
			}
			return users;
		}

		/// <summary>
		/// The array is typed Plan but every element is created as a UserPlan, so UserPlan must
		/// stay assignable to Plan; only plan columns are read, leaving the UserPlan-only fields at
		/// their defaults.
		/// </summary>
		private Plan[] prvGetPlans(Sentencia sentencia)
		{
			DBRespuesta respuesta = _TorveNia.SQL(sentencia);
			Plan[] planes = new Plan[respuesta.DataView.Count];

			for (int i = 0; i < respuesta.DataView.Count; i++)
			{
				planes[i] = new UserPlan();
				planes[i].ID = _TorveNia.ParsearDato<long>(respuesta.DataView[i]["ID"]);
				planes[i].Name = _TorveNia.ParsearDato<string>(respuesta.DataView[i]["Name"]);
				// Interval comes back as text and goes through Enum.Parse, which accepts either a
				// member name or its number.
				planes[i].Interval = (PlanIntervalType)Enum.Parse(typeof(PlanIntervalType), respuesta.DataView[i]["Interval"].ToString());
				planes[i].MaxProductCount = _TorveNia.ParsearDato<long>(respuesta.DataView[i]["MaxProductCount"]);
				planes[i].MaxProjects = _TorveNia.ParsearDato<long>(respuesta.DataView[i]["MaxProjects"]);
				planes[i].MaxProducts = _TorveNia.ParsearDato<long>(respuesta.DataView[i]["MaxProducts"]);
				planes[i].MaxMarkersPerProduct = _TorveNia.ParsearDato<long>(respuesta.DataView[i]["MaxMarkersPerProduct"]);
				planes[i].MaxImageSize = _TorveNia.ParsearDato<long>(respuesta.DataView[i]["MaxImageSize"]);
				planes[i].MaxVideoSize = _TorveNia.ParsearDato<long>(respuesta.DataView[i]["MaxVideoSize"]);
				planes[i].MaxAsset3DSize = _TorveNia.ParsearDato<long>(respuesta.DataView[i]["MaxAsset3DSize"]);
				planes[i].MaxWorkspaceSize = _TorveNia.ParsearDato<long>(respuesta.DataView[i]["MaxWorkspaceSize"]);
				planes[i].MaxTTSChars = _TorveNia.ParsearDato<long>(respuesta.DataView[i]["MaxTTSChars"]);
				planes[i].Price = _TorveNia.ParsearDato<double>(respuesta.DataView[i]["Price"]);
				planes[i].ChangeScope = _TorveNia.ParsearDato<bool>(respuesta.DataView[i]["ChangeScope"]);
				planes[i].ChangeAds = _TorveNia.ParsearDato<bool>(respuesta.DataView[i]["ChangeAds"]);
				planes[i].DevicesLocations = _TorveNia.ParsearDato<bool>(respuesta.DataView[i]["DevicesLocations"]);
				// Columns up to DevicesLocations are read without a DBNull check; from
				// ContentFeedMaxQuality on, a null leaves the property at its initial value.
				if (!Convert.IsDBNull(respuesta.DataView[i]["ContentFeedMaxQuality"]))
				{
					planes[i].ContentFeedMaxQuality = _TorveNia.ParsearDato<long>(respuesta.DataView[i]["ContentFeedMaxQuality"]);
				}

				if (!Convert.IsDBNull(respuesta.DataView[i]["ProductNotifications"]))
				{
					planes[i].ProductNotifications = _TorveNia.ParsearDato<bool>(respuesta.DataView[i]["ProductNotifications"]);
				}

				if (!Convert.IsDBNull(respuesta.DataView[i]["ProductFX"]))
				{
					planes[i].ProductFX = _TorveNia.ParsearDato<bool>(respuesta.DataView[i]["ProductFX"]);
				}

				if (!Convert.IsDBNull(respuesta.DataView[i]["ProductLocation"]))
				{
					planes[i].ProductLocation = _TorveNia.ParsearDato<bool>(respuesta.DataView[i]["ProductLocation"]);
				}

				if (!Convert.IsDBNull(respuesta.DataView[i]["Immersion"]))
				{
					planes[i].Immersion = _TorveNia.ParsearDato<bool>(respuesta.DataView[i]["Immersion"]);
				}
                
				if (!Convert.IsDBNull(respuesta.DataView[i]["MixedReality"]))
				{
					planes[i].MixedReality = _TorveNia.ParsearDato<bool>(respuesta.DataView[i]["MixedReality"]);
				}

				if (!Convert.IsDBNull(respuesta.DataView[i]["ProximityMarketing"]))
				{
					planes[i].ProximityMarketing = _TorveNia.ParsearDato<bool>(respuesta.DataView[i]["ProximityMarketing"]);
				}
			}
			return planes;
		}

		/// <summary>
		/// Same mapping as prvGetPlans for a user's plans, adding ReadOnly, StartDate, Enabled and
		/// the plan's advertisings.
		/// </summary>
		private UserPlan[] prvGetUsersPlans(Sentencia sentencia)
		{
			DBRespuesta respuesta = _TorveNia.SQL(sentencia);
			UserPlan[] planes = new UserPlan[respuesta.DataView.Count];

			for (int i = 0; i < respuesta.DataView.Count; i++)
			{
				planes[i] = new UserPlan();
				planes[i].ID = _TorveNia.ParsearDato<long>(respuesta.DataView[i]["ID"]);
				planes[i].Name = _TorveNia.ParsearDato<string>(respuesta.DataView[i]["Name"]);
				planes[i].Interval = (PlanIntervalType)Enum.Parse(typeof(PlanIntervalType), respuesta.DataView[i]["Interval"].ToString());
				planes[i].MaxProductCount = _TorveNia.ParsearDato<long>(respuesta.DataView[i]["MaxProductCount"]);
				planes[i].MaxProjects = _TorveNia.ParsearDato<long>(respuesta.DataView[i]["MaxProjects"]);
				planes[i].MaxProducts = _TorveNia.ParsearDato<long>(respuesta.DataView[i]["MaxProducts"]);
				planes[i].MaxMarkersPerProduct = _TorveNia.ParsearDato<long>(respuesta.DataView[i]["MaxMarkersPerProduct"]);
				planes[i].MaxImageSize = _TorveNia.ParsearDato<long>(respuesta.DataView[i]["MaxImageSize"]);
				planes[i].MaxVideoSize = _TorveNia.ParsearDato<long>(respuesta.DataView[i]["MaxVideoSize"]);
				planes[i].MaxAsset3DSize = _TorveNia.ParsearDato<long>(respuesta.DataView[i]["MaxAsset3DSize"]);
				planes[i].MaxWorkspaceSize = _TorveNia.ParsearDato<long>(respuesta.DataView[i]["MaxWorkspaceSize"]);
				planes[i].MaxTTSChars = _TorveNia.ParsearDato<long>(respuesta.DataView[i]["MaxTTSChars"]);
				planes[i].Price = _TorveNia.ParsearDato<double>(respuesta.DataView[i]["Price"]);
				planes[i].ChangeScope = _TorveNia.ParsearDato<bool>(respuesta.DataView[i]["ChangeScope"]);
				planes[i].ChangeAds = _TorveNia.ParsearDato<bool>(respuesta.DataView[i]["ChangeAds"]);
				planes[i].DevicesLocations = _TorveNia.ParsearDato<bool>(respuesta.DataView[i]["DevicesLocations"]);
				if (!Convert.IsDBNull(respuesta.DataView[i]["ContentFeedMaxQuality"]))
				{
					planes[i].ContentFeedMaxQuality = _TorveNia.ParsearDato<long>(respuesta.DataView[i]["ContentFeedMaxQuality"]);
				}
				if (!Convert.IsDBNull(respuesta.DataView[i]["ReadOnly"]))
				{
					planes[i].ReadOnly = (bool)respuesta.DataView[i]["ReadOnly"];
				}
				// StartDate and Enabled are unboxed without a DBNull check, so a null in either
				// throws InvalidCastException.
				planes[i].StartDate = (DateTime)respuesta.DataView[i]["StartDate"];
				planes[i].Enabled = (bool)respuesta.DataView[i]["Enabled"];
				// The row's ID is passed as the user-plan ID, costing one more statement per plan
				// row.
				planes[i].Advertisings = GetUserPlanAdvertisings(planes[i].ID);

				if (!Convert.IsDBNull(respuesta.DataView[i]["ProductNotifications"]))
				{
					planes[i].ProductNotifications = _TorveNia.ParsearDato<bool>(respuesta.DataView[i]["ProductNotifications"]);
				}

				if (!Convert.IsDBNull(respuesta.DataView[i]["ProductFX"]))
				{
					planes[i].ProductFX = _TorveNia.ParsearDato<bool>(respuesta.DataView[i]["ProductFX"]);
				}

				if (!Convert.IsDBNull(respuesta.DataView[i]["ProductLocation"]))
				{
					planes[i].ProductLocation = _TorveNia.ParsearDato<bool>(respuesta.DataView[i]["ProductLocation"]);
				}

				if (!Convert.IsDBNull(respuesta.DataView[i]["Immersion"]))
				{
					planes[i].Immersion = _TorveNia.ParsearDato<bool>(respuesta.DataView[i]["Immersion"]);
				}
                
				if (!Convert.IsDBNull(respuesta.DataView[i]["MixedReality"]))
				{
					planes[i].MixedReality = _TorveNia.ParsearDato<bool>(respuesta.DataView[i]["MixedReality"]);
				}

				if (!Convert.IsDBNull(respuesta.DataView[i]["ProximityMarketing"]))
				{
					planes[i].ProximityMarketing = _TorveNia.ParsearDato<bool>(respuesta.DataView[i]["ProximityMarketing"]);
				}
			}
			return planes;
		}
		#endregion

		#region Métodos para Advertising

		public void DeleteAdvertising(long ID)
        {
            Sentencia sentencia = new Sentencia();
            sentencia.Nombre = "DeleteAdvertising";
            sentencia.Tipo = SentenciaTipo.Delete;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			sentencia.AgregarParametro(new Parametro(ID.ToString(), false));
			_TorveNia.SQL(sentencia);
        }

        /// <summary>
        /// Values go in the order name, user-plan ID, type as enum integer, URL, link URL, weight,
        /// starting count, starting date, enabled as 1 or 0.
        /// </summary>
        public void InsertAdvertising(Advertising advertising)
        {
            Sentencia sentencia = new Sentencia();
            sentencia.Nombre = "InsertAdvertising";
            sentencia.Tipo = SentenciaTipo.Insert;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			sentencia.AgregarParametro(new Parametro(advertising.Name, true));
			sentencia.AgregarParametro(new Parametro(advertising.UserPlanID.ToString(), false));
			sentencia.AgregarParametro(new Parametro(((int)advertising.Type).ToString(), false));
			sentencia.AgregarParametro(new Parametro(advertising.Url, true));
			sentencia.AgregarParametro(new Parametro(advertising.LinkUrl, true));
			// Weight and StartingCount are culture-formatted and a comma becomes a dot, so 0,5 is
			// sent as 0.5; Count itself is never written by this class.
			sentencia.AgregarParametro(new Parametro(advertising.Weight.ToString().Replace(",", "."), false));
			sentencia.AgregarParametro(new Parametro(advertising.StartingCount.ToString().Replace(",", "."), false));
			sentencia.AgregarParametro(new Parametro(advertising.StartingDate.ToString("yyyyMMdd HH:mm:ss"), true));
			sentencia.AgregarParametro(new Parametro(Convert.ToInt32(advertising.Enabled).ToString(), false));
            _TorveNia.SQL(sentencia);
        }

        /// <summary>
        /// Same order as InsertAdvertising but led by the ID and without the user-plan ID, so this
        /// method cannot move an advertising to another user plan.
        /// </summary>
        public void UpdateAdvertising(Advertising advertising)
        {
            Sentencia sentencia = new Sentencia();
            sentencia.Nombre = "UpdateAdvertising";
            sentencia.Tipo = SentenciaTipo.Update;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			sentencia.AgregarParametro(new Parametro(advertising.ID.ToString(), false));
			sentencia.AgregarParametro(new Parametro(advertising.Name, true));
			sentencia.AgregarParametro(new Parametro(((int)advertising.Type).ToString(), false));
			sentencia.AgregarParametro(new Parametro(advertising.Url, true));
			sentencia.AgregarParametro(new Parametro(advertising.LinkUrl, true));
			sentencia.AgregarParametro(new Parametro(advertising.Weight.ToString().Replace(",", "."), false));
			sentencia.AgregarParametro(new Parametro(advertising.StartingCount.ToString().Replace(",", "."), false));
			sentencia.AgregarParametro(new Parametro(advertising.StartingDate.ToString("yyyyMMdd HH:mm:ss"), true));
			sentencia.AgregarParametro(new Parametro(Convert.ToInt32(advertising.Enabled).ToString(), false));
            _TorveNia.SQL(sentencia);
        }

		/// <summary>
		/// Returns the first row, or a new Advertising when the ID is unknown.
		/// </summary>
		public Advertising GetAdvertising(long ID)
		{
			Sentencia sentencia = new Sentencia();
			sentencia.Nombre = "GetAdvertising";
			sentencia.Tipo = SentenciaTipo.Select;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			sentencia.AgregarParametro(new Parametro(ID.ToString(), false));
			Advertising[] result = new Advertising[0];
			Advertising advertising = new Advertising();
			result = prvGetAdvertisings(sentencia);
			if (result.Length != 0)
			{
				advertising = result[0];
			}
			return advertising;
		}

        /// <summary>
        /// Lists advertisings of one type, sent as its enum integer.
        /// </summary>
        public Advertising[] GetAdvertisings(AdvertisingType type)
		{
            Sentencia sentencia = new Sentencia();
            sentencia.Nombre = "GetAdvertisings";
            sentencia.Tipo = SentenciaTipo.Select;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			sentencia.AgregarParametro(new Parametro(((int)type).ToString(), false));
			return prvGetAdvertisings(sentencia);
		}

		/// <summary>
		/// Which advertising comes next is chosen by the statement; this method only takes the
		/// first row it returns, or a new Advertising when there is none.
		/// </summary>
		public Advertising GetNextAdvertising(AdvertisingType type)
		{
			Sentencia sentencia = new Sentencia();
			sentencia.Nombre = "GetNextAdvertising";
			sentencia.Tipo = SentenciaTipo.Select;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			sentencia.AgregarParametro(new Parametro(((int)type).ToString(), false));
			Advertising[] result = new Advertising[0];
			Advertising advertising = new Advertising();
			result = prvGetAdvertisings(sentencia);
			if (result.Length != 0)
			{
				advertising = result[0];
			}
			return advertising;
		}

		/// <summary>
		/// prvGetUsersPlans calls this for every plan row it maps.
		/// </summary>
		public Advertising[] GetUserPlanAdvertisings(long userPlanID)
		{
			Sentencia sentencia = new Sentencia();
			sentencia.Nombre = "GetUserPlanAdvertisings";
			sentencia.Tipo = SentenciaTipo.Select;
			sentencia.EsTransaccion = _TorveNia.EstaEnTransaccion;
			sentencia.AgregarParametro(new Parametro(userPlanID.ToString(), false));
			return prvGetAdvertisings(sentencia);
		}

		#endregion
		
		/// <summary>
		/// Maps advertising rows; ID through StartingDate are read without a DBNull check, and only
		/// a null Enabled is tolerated, keeping the property's initial value.
		/// </summary>
		private Advertising[] prvGetAdvertisings(Sentencia sentencia)
		{
			DBRespuesta respuesta = _TorveNia.SQL(sentencia);
			Advertising[] advertisings = new Advertising[respuesta.DataView.Count];

			for (int i = 0; i < respuesta.DataView.Count; i++)
			{
				advertisings[i] = new Advertising();
				advertisings[i].ID = _TorveNia.ParsearDato<long>(respuesta.DataView[i]["ID"]);
				advertisings[i].Name = _TorveNia.ParsearDato<string>(respuesta.DataView[i]["Name"]);
				advertisings[i].Type = (AdvertisingType)Enum.Parse(typeof(AdvertisingType), respuesta.DataView[i]["Type"].ToString());
				advertisings[i].Url = _TorveNia.ParsearDato<string>(respuesta.DataView[i]["Url"]);
				advertisings[i].LinkUrl = _TorveNia.ParsearDato<string>(respuesta.DataView[i]["LinkUrl"]);
				advertisings[i].Weight= _TorveNia.ParsearDato<double>(respuesta.DataView[i]["Weight"]);
				// Count is read here, but neither InsertAdvertising nor UpdateAdvertising writes
				// it.
				advertisings[i].Count = _TorveNia.ParsearDato<double>(respuesta.DataView[i]["Count"]);
				advertisings[i].UserPlanID = _TorveNia.ParsearDato<long>(respuesta.DataView[i]["UserPlanID"]);
				advertisings[i].StartingCount = _TorveNia.ParsearDato<double>(respuesta.DataView[i]["StartingCount"]);
				advertisings[i].StartingDate = (DateTime)respuesta.DataView[i]["StartingDate"];
				if (!Convert.IsDBNull(respuesta.DataView[i]["Enabled"]))
				{
					advertisings[i].Enabled = (bool)respuesta.DataView[i]["Enabled"];
				}
			}
			return advertisings;
		}

		/// <summary>
		/// shortData true leaves DeviceID unset, and the DeviceID column is then never read.
		/// </summary>
		private DeviceRegistration[] prvGetDevicesRegistrations(Sentencia sentencia, bool shortData)
		{
			DBRespuesta respuesta = _TorveNia.SQL(sentencia);
			DeviceRegistration[] registrations = new DeviceRegistration[respuesta.DataView.Count];

			for (int i = 0; i < respuesta.DataView.Count; i++)
			{
				registrations[i] = new DeviceRegistration();
				registrations[i].ID = _TorveNia.ParsearDato<long>(respuesta.DataView[i]["ID"]);
				// Date is unboxed directly and must be a non-null DateTime.
				registrations[i].Date = (DateTime)respuesta.DataView[i]["Date"];

				if (!shortData)
				{
					registrations[i].DeviceID = _TorveNia.ParsearDato<string>(respuesta.DataView[i]["DeviceID"]);
				}

				// ProductID, Latitude and Longitude keep their initial values when null, so a
				// coordinate stored as null comes back unset rather than as the empty string
				// InsertDeviceRegistration turned into null.
				if (!Convert.IsDBNull(respuesta.DataView[i]["ProductID"]))
				{
					registrations[i].ProductID = _TorveNia.ParsearDato<long>(respuesta.DataView[i]["ProductID"]);
				}
				if (!Convert.IsDBNull(respuesta.DataView[i]["Latitude"]))
				{
					registrations[i].Latitude = _TorveNia.ParsearDato<string>(respuesta.DataView[i]["Latitude"]);
				}
				
				if (!Convert.IsDBNull(respuesta.DataView[i]["Longitude"]))
				{
					registrations[i].Longitude = _TorveNia.ParsearDato<string>(respuesta.DataView[i]["Longitude"]);
				}
			}
			return registrations;
		}
	}
}
