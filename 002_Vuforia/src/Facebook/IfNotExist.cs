/*
 * Two choices for a missing item: add a new one, or return null.
 */
namespace Facebook{
	
	public enum IfNotExist {
        AddNew,
        ReturnNull,
    }
}
