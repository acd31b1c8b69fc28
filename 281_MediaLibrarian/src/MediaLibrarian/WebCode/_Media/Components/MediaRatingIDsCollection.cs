/*
 * Typed collection of Guid identifiers with nothing added to Collection<Guid>.
 */
using System;
using System.Collections.ObjectModel;

namespace MediaLibrarian.WebCode._Media.Components
{
    public class MediaRatingIDsCollection : Collection<Guid>
    {
    }
}
