namespace Briradex.Export {
	/// <summary>
	/// The AVC entries are numbered 2 to 4, after HIGHT at 0 and LOW at 1.
	/// </summary>
	internal enum MPEG4Videoquality {
		HIGHT = 0,	/// 通常 8M + 128 AC3
		LOW,		/// 通常 4M + 128 AC3
		/// V1.1.0########################################
		AVC_HP_15M,	/// 15Mbps
		AVC_MP_9M,	/// 9Mbps
		AVC_MP_3M,	/// 3Mbps
	}
}
