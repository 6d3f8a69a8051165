/*
 * Holds one test combination as eight enum fields and either builds a Test from them or writes
 * them as space-separated integers. The string-array constructor reads those same eight integers
 * in the same order, so GetParamterString output split on spaces yields an equal configuration.
 */
namespace Client
{
	/// <summary>
	/// Container class to represent a test run in terms test configuration dimensions.
	/// </summary>
	public class TestConfiguration
	{	
		private TestProtocol _proto;
		private TestAuthentication _auth;
		private TestEncryption _enc;
		private TestBoundary _bound;
		private TestTransport _trans;
		private TestFormatter _fmt;
		private TestHost _hst;

		/// <summary>
		/// Each enum is written as its integer value; a combination of optimization flags prints as
		/// its bitwise-OR value.
		/// </summary>
		internal string GetParamterString()
		{
			return string.Format("{0} {1} {2} {3} {4} {5} {6} {7}",
				(int)_proto,
				(int)_auth,
				(int)_enc,
				(int)_bound,
				(int)_trans,
				(int)_fmt,
				(int)_hst,
				(int)_opt);
		}

		/// <summary>
		/// This initializer runs first, but every constructor then assigns _opt.
		/// </summary>
		private TestOptimizations _opt = TestOptimizations.None;

        /// <summary>
        /// int.Parse throws FormatException on non-numeric text, and fewer than eight elements
        /// throw IndexOutOfRangeException. The casts accept any integer, even one that matches no
        /// enum member.
        /// </summary>
        internal TestConfiguration(string[] args)
        {
            _proto = (TestProtocol)int.Parse(args[0]);
            _auth = (TestAuthentication)int.Parse(args[1]);
            _enc = (TestEncryption)int.Parse(args[2]);
            _bound = (TestBoundary)int.Parse(args[3]);
            _trans = (TestTransport)int.Parse(args[4]);
            _fmt = (TestFormatter)int.Parse(args[5]);
            _hst = (TestHost)int.Parse(args[6]);
            _opt = (TestOptimizations)int.Parse(args[7]);
        }

		internal TestConfiguration(TestProtocol proto, 
			TestAuthentication auth, TestEncryption enc, TestBoundary bound, 
			TestTransport trans, TestFormatter fmt, TestHost hst)
		{
			// Without an explicit optimization argument, the configuration enables the two
			// connection-sharing flags and Preauthenticate.
			Init(proto, auth, enc, bound, trans, fmt, hst, TestOptimizations.UseAuthenticatedConnectionSharing|TestOptimizations.UnsafeAuthenticatedConnectionSharing|TestOptimizations.Preauthenticate);
		}

		internal TestConfiguration(TestProtocol proto, 
			TestAuthentication auth, TestEncryption enc, TestBoundary bound, 
			TestTransport trans, TestFormatter fmt, TestHost hst, TestOptimizations opt)
		{
			Init(proto, auth, enc, bound, trans, fmt, hst, opt);
		}

		private void Init(TestProtocol proto, 
			TestAuthentication auth, TestEncryption enc, TestBoundary bound, 
			TestTransport trans, TestFormatter fmt, TestHost hst,
			TestOptimizations opt)
		{
			_proto = proto;
			_auth = auth;
			_enc = enc;
			_bound = bound;
			_trans = trans;
			_fmt = fmt;
			_hst = hst;
			_opt = opt;
		}

		/// <summary>
		/// Creates an executable test case for the current configuration.
		/// </summary>
		/// <returns></returns>
		internal Test CreateTest()
		{
			return new Test(_proto, _auth, _enc, _bound, _trans, _fmt, _hst, _opt);
		}
	}
}
