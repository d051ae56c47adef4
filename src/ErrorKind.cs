 /// <summary>
 /// Numbers go up with severity.
 /// </summary>
 public enum ErrorKind
 {
	//
	// Summary:
	//     Not an error message.
	None = 0,
	//
	// Summary:
	//     Debug message.
	Debug = 1,
	//
	// Summary:
	//     Warning message.
	Warning = 2,
	//
	// Summary:
	//     Error message.
	Error = 3,
	//
	// Summary:
	//     Fatal error message.
	Fatal = 4
}
