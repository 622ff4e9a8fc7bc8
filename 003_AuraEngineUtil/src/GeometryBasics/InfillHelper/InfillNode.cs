/*
 * Represents one node of an infill graph: a group of segments plus two kinds of links. Connections
 * run from a side of one of its segments to a side of a segment in another node, carrying the
 * segments that bridge them. Inner connections join two of its own segments on the same side and
 * are keyed by segment and side. Each method that changes a private collection then replaces the
 * matching read-only property.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Aura.Engine.Util.GeometryBasics.InfillHelper;

public class InfillNode
{
    private readonly List<Segment>       _lines;
    private readonly List<Connection>    _connections;
    /// <summary>
    /// Keys use the value equality of SegmentPairConnection, so two keys with the same segments and
    /// sides count as the same key.
    /// </summary>
    private readonly Dictionary<SegmentPairConnection, List<Segment>> _innerConnections;
    
    public ReadOnlyCollection<Segment>    Lines               { get; private set; }
    public ReadOnlyCollection<Connection> Connections         { get; private set; }
    public ReadOnlyDictionary<SegmentPairConnection, List<Segment>> InnerConnection { get; private set; }

    public int LengthUM { get; set; }

    public InfillNode()
    {
        _lines           = new List<Segment>();
        _connections     = new List<Connection>();
        _innerConnections = new Dictionary<SegmentPairConnection, List<Segment>>();
        
        Lines             = new ReadOnlyCollection<Segment>(_lines);
        Connections       = new ReadOnlyCollection<Connection>(_connections);
        InnerConnection = new ReadOnlyDictionary<SegmentPairConnection, List<Segment>>(_innerConnections);
    }

    public void AddLine(Segment line)
    {
        _lines.Add(line);
        Lines = new ReadOnlyCollection<Segment>(_lines);
    }

    public void RemoveLine(Segment line)
    {
        _lines.Remove(line);
        Lines = new ReadOnlyCollection<Segment>(_lines);
    }

    /// <summary>
    /// Both ends use the START side; Dictionary.Add throws if an equal key with the same segments
    /// and sides is already present.
    /// </summary>
    public void AddInnerConnectionToStart(Segment from, Segment to, List<Segment> segmentsForStart)
    {
        _innerConnections.Add(new SegmentPairConnection
            {From = (from, StartFlag.START), To = (to, StartFlag.START)}, segmentsForStart);

        InnerConnection = new ReadOnlyDictionary<SegmentPairConnection, List<Segment>>(_innerConnections);
    }
    
    /// <summary>
    /// Mirrors the START variant, but both ends use the END side; a duplicate key also throws.
    /// </summary>
    public void AddInnerConnectionToEnd(Segment from, Segment to, List<Segment> segmentsForEnd)
    {
        _innerConnections.Add(new SegmentPairConnection
            {From = (from, StartFlag.END), To = (to, StartFlag.END)}, segmentsForEnd);

        InnerConnection = new ReadOnlyDictionary<SegmentPairConnection, List<Segment>>(_innerConnections);
    }
    
    public void RemoveInnerConnection(SegmentPairConnection segmentPairConnection)
    {
        SegmentPairConnection key;

        // When nothing matches, FirstOrDefault yields a default pair whose key has null segments,
        // so IsEmpty is true and the method returns without changing anything.
        var connections = _innerConnections.FirstOrDefault(pair => pair.Key.Equals(segmentPairConnection));

        key = connections.Key;

        if (key.IsEmpty())
            return;
        
        _innerConnections.Remove(key);
        
        InnerConnection = new ReadOnlyDictionary<SegmentPairConnection, List<Segment>>(_innerConnections);
    }
    
    /// <summary>
    /// Unlike the START and END helpers, the two sides may differ here, for example leaving a
    /// segment at END and entering the target at START.
    /// </summary>
    public void AddConnection((StartFlag sideFlag, Segment segmentFrom) from, (
        StartFlag sideFlag, Segment segmentTo, InfillNode nodeTo) to, List<Segment> segments)
    {
        var connection = new Connection {From = from, To = to, Segments = segments};
        
        _connections.Add(connection);
        Connections = new ReadOnlyCollection<Connection>(_connections);
    }

    public void AddConnectionForStart(Segment from, Segment to, InfillNode nodeTo, List<Segment> segments)
    {
        var connection = new Connection
        {
            From     = (StartFlag.START, from), 
            To       = (StartFlag.START, to, nodeTo), 
            Segments = segments
        };
        
        _connections.Add(connection);
        Connections = new ReadOnlyCollection<Connection>(_connections);
    }
    
    public void AddConnectionForEnd(Segment from, Segment to, InfillNode nodeTo, List<Segment> segments)
    {
        var connection = new Connection
        {
            From     = (StartFlag.END, from), 
            To       = (StartFlag.END, to, nodeTo), 
            Segments = segments
        };
        
        _connections.Add(connection);
        Connections = new ReadOnlyCollection<Connection>(_connections);
    }
    
    public void RemoveConnection(Connection connection)
    {
        // Matches by the Hash value rather than by reference; when no stored connection has that
        // hash, the list is left unchanged.
        Connection? foundConnection = _connections.FirstOrDefault(con => 
            Equals(con.Hash, connection.Hash));

        if (foundConnection == null)
            return;
        
        _connections.Remove(foundConnection);
        
        Connections = new ReadOnlyCollection<Connection>(_connections);
    }
}
