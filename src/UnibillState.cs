/// <summary>
/// Represents the result of a unibill operation.
/// </summary>
public enum UnibillState {
	/// <summary>
	/// The operation succeeded.
	/// </summary>
	SUCCESS,
	
	/// <summary>
	/// The operation succeeds and unibill encountered non-terminal errors.
	/// </summary>
	SUCCESS_WITH_ERRORS,
	
	/// <summary>
	/// The operation failed due to a terminal error. Unibill will not be able to proceed if this error is encountered.
	/// </summary>
	CRITICAL_ERROR

}
