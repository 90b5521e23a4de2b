/*
 * Converts the client cache object graph to and from protobuf bytes without reflection. That graph
 * is the trees, their nodes, the cache IDs and the keyed entries of their dictionaries.
 * protobuf-net asks GetKeyImpl for a type's key, then calls Serialize or Deserialize with that
 * key, and these dispatch to a matching pair of static Write and Read overloads. Subtypes are
 * nested: a base writer emits a wrapper field holding the subtype's own fields, then its base
 * fields, and the matching reader switches the object to the subtype when that wrapper arrives.
 * Most node links, the parent tree link and ObjectIdPair entries use WriteNetObject and
 * ReadNetObject with reference keys, while dictionary entries are written inline. The message
 * readers loop over field headers until the body ends and skip numbers they do not know.
 */
using MiviNor.Client.Serializable.Api;
using MiviNor.DataContracts;
using ObjectIdPair = MiviNor.Client.Serializable.Api.ObjectIdPair;
using MiviNor.Enumerations.Constants;
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;

/// <summary>
/// Hand-written protobuf-net TypeModel for the cache types. Every field number, subtype tag and
/// enum wire value below is part of the stored format, so changing any of them makes existing cache
/// bytes unreadable or misread.
/// </summary>
public sealed class ProtobufCacheSerializer : ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// The subtype wrapper (36 or 37) is written before the base field 1. On reading, that header
	/// makes the reader switch the instance to the concrete type before base values are applied.
	/// </summary>
	private static void Write([System.Runtime.InteropServices.In] ClientTree instance, [System.Runtime.InteropServices.In] ProtoWriter writer)
	{
		// The tool product tree is tested first, and an instance that is neither known subtype
		// falls through to the exact-type check below. Whichever wrapper is chosen holds only the
		// subtype's own fields, and the base field 1 follows outside it.
		ClientIToolProductTree clientIToolProductTree = instance as ClientIToolProductTree;
		if ((object)clientIToolProductTree != null)
		{
			ProtoWriter.WriteFieldHeader(36, WireType.String, writer);
			// StartSubItem opens the length-delimited body of field 36, and EndSubItem with the
			// same token closes it, so the two calls must stay paired around the nested Write.
			// Passing null instead of the tree means this level does not register the object for
			// self-nesting checks.
			SubItemToken value = ProtoWriter.StartSubItem(null, writer);
			// Overload resolution picks the ClientIToolProductTree writer, which writes
			// LastModifiedUtc, RootNodeId, RootNode and NonTreeNodes as fields 1 to 4 inside the
			// wrapper. Those numbers only need to be unique within that body, not against the
			// base's field 1.
			Write(clientIToolProductTree, writer);
			ProtoWriter.EndSubItem(value, writer);
		}
		else
		{
			ClientFeatureTree clientFeatureTree = instance as ClientFeatureTree;
			if ((object)clientFeatureTree != null)
			{
				ProtoWriter.WriteFieldHeader(37, WireType.String, writer);
				SubItemToken value2 = ProtoWriter.StartSubItem(null, writer);
				// The ClientFeatureTree writer fills the field-37 body with the
				// FeatureIdToTreeNode entries, RootNodeId and RootNode, again numbered from 1
				// inside the wrapper.
				Write(clientFeatureTree, writer);
				ProtoWriter.EndSubItem(value2, writer);
			}
			else if (instance.GetType() != typeof(ClientTree))
			{
				// A further subclass of ClientTree has no wrapper number, so it throws here
				// instead of being written under the base layout.
				TypeModel.ThrowUnexpectedSubtype(typeof(ClientTree), instance.GetType());
			}
		}
		// A zero Version is omitted and reads back as the default of the constructed object.
		long version = instance.Version;
		if (version != 0L)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt64(version, writer);
		}
	}

	/// <summary>
	/// protobuf-net passes either null for a fresh object or an existing tree to merge into. Each
	/// case creates the object on demand, so the concrete type built depends on whether field 1 or
	/// a wrapper field arrives first.
	/// </summary>
	private static ClientTree Read([System.Runtime.InteropServices.In] ClientTree instance, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		int field;
		// ReadFieldHeader returns 0 at the end of the current message body, which ends the loop. A
		// nested reader therefore stops at its own sub-item boundary.
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			// Take bytes from the writer above for a product tree. Field 36 comes first while
			// instance is null, and the null cast flows into the subtype reader, which creates and
			// registers a ClientIToolProductTree. Field 1 then sets Version on that same object.
			// If field 1 came first, a plain ClientTree would be built and later merged.
			switch (field)
			{
			case 1:
				if (instance == null)
				{
					ClientTree created = new ClientTree();
					// NoteObject registers the new object before any field is read, so references
					// met later inside this object resolve to it.
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				// Version is read as a signed varint, matching WriteInt64. A missing field leaves
				// the constructor's value in place.
				long version = reader.ReadInt64();
				instance.Version = version;
				break;
			case 36:
			{
				// If a plain ClientTree was already built from field 1, Merge copies it into a new
				// ClientIToolProductTree so earlier base values are not lost. A null instance
				// flows into the subtype Read, which creates the object itself.
				if (instance != null && !(instance is ClientIToolProductTree))
				{
					ClientIToolProductTree created = new ClientIToolProductTree();
					ProtoReader.NoteObject(created, reader);
					// Merge serializes instance through this model and reads the result into
					// created, so the Version read so far is carried over. The returned object
					// replaces instance, and the plain ClientTree is no longer used.
					instance = (ClientTree)ProtoReader.Merge(reader, instance, created);
				}
				// After the branch above, instance is either null or a ClientIToolProductTree, so
				// this cast cannot fail.
				ClientIToolProductTree productTree = (ClientIToolProductTree)instance;
				SubItemToken token3 = ProtoReader.StartSubItem(reader);
				ProtoReader source3 = reader;
				// The nested reader stops at the end of the field-36 body because ReadFieldHeader
				// returns 0 there. EndSubItem then returns the reader to the outer message.
				ClientIToolProductTree result = Read(productTree, source3);
				ProtoReader.EndSubItem(token3, reader);
				instance = result;
				break;
			}
			case 37:
			{
				if (instance != null && !(instance is ClientFeatureTree))
				{
					ClientFeatureTree created = new ClientFeatureTree();
					ProtoReader.NoteObject(created, reader);
					instance = (ClientTree)ProtoReader.Merge(reader, instance, created);
				}
				// This branch follows the same pattern as field 36. Here instance is null or a
				// ClientFeatureTree, so the cast holds, and the subtype reader can create the
				// object itself when needed.
				ClientFeatureTree featureTree = (ClientFeatureTree)instance;
				SubItemToken token2 = ProtoReader.StartSubItem(reader);
				ProtoReader source2 = reader;
				ClientFeatureTree result = Read(featureTree, source2);
				ProtoReader.EndSubItem(token2, reader);
				instance = result;
				break;
			}
			default:
				if (instance == null)
				{
					ClientTree created = new ClientTree();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				// SkipField discards the unknown field's value according to its wire type, so
				// bytes with extra fields still read. The plain ClientTree created here receives
				// any base fields that follow.
				reader.SkipField();
				break;
			}
		}
		// An empty message still yields a registered instance, never null.
		if (instance == null)
		{
			ClientTree created = new ClientTree();
			ProtoReader.NoteObject(created, reader);
			instance = created;
		}
		return instance;
	}

	/// <summary>
	/// This writer is reached from the field-36 wrapper in the ClientTree writer and from Serialize
	/// key 0. Only the subtype's own fields are written here, and Version belongs to the base
	/// writer.
	/// </summary>
	private static void Write([System.Runtime.InteropServices.In] ClientIToolProductTree instance, [System.Runtime.InteropServices.In] ProtoWriter writer)
	{
		if (instance.GetType() != typeof(ClientIToolProductTree))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(ClientIToolProductTree), instance.GetType());
		}
		// The timestamp is always written, even at its default value, unlike the numeric fields.
		DateTime lastModifiedUtc = instance.LastModifiedUtc;
		ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
		ProtoWriter destination = writer;
		// WriteDateTime writes the value in protobuf-net's DateTime layout inside the field-1
		// body. ReadDateTime in the reader must stay its counterpart.
		BclHelpers.WriteDateTime(lastModifiedUtc, destination);
		long rootNodeId = instance.RootNodeId;
		// Zero is omitted, so a tree with RootNodeId 0 reads back with whatever the constructor
		// sets.
		if (rootNodeId != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt64(rootNodeId, writer);
		}
		ClientToolProductTreeNode rootNode = instance.RootNode;
		if (rootNode != null)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			// AsReference with key 6 writes each node once and later occurrences as references, so
			// a node shared between the tree and NonTreeNodes comes back as one object. Going
			// through ItemBase keeps the subtype wrapper.
			BclHelpers.WriteNetObject(rootNode, writer, 6, BclHelpers.NetObjectOptions.AsReference | BclHelpers.NetObjectOptions.UseConstructor);
		}
		List<ClientToolProductTreeNode> nonTreeNodes = instance.NonTreeNodes;
		// A null list writes nothing. An empty list also writes nothing because the loop body
		// never runs, so both cases read back as the constructor's NonTreeNodes.
		if (nonTreeNodes == null)
		{
			return;
		}
		foreach (ClientToolProductTreeNode item in nonTreeNodes)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
			BclHelpers.WriteNetObject(item, writer, 6, BclHelpers.NetObjectOptions.AsReference | BclHelpers.NetObjectOptions.UseConstructor);
		}
	}

	/// <summary>
	/// This reader mirrors the writer. Fields 1 to 4 fill LastModifiedUtc, RootNodeId, RootNode and
	/// NonTreeNodes on the existing instance or a newly created one, and unknown numbers are
	/// skipped.
	/// </summary>
	private static ClientIToolProductTree Read([System.Runtime.InteropServices.In] ClientIToolProductTree instance, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
			case 1:
				if (instance == null)
				{
					ClientIToolProductTree created = new ClientIToolProductTree();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				// ReadDateTime consumes the field-1 body that WriteDateTime produced.
				DateTime lastModifiedUtc = BclHelpers.ReadDateTime(reader);
				instance.LastModifiedUtc = lastModifiedUtc;
				break;
			case 2:
			{
				if (instance == null)
				{
					ClientIToolProductTree created = new ClientIToolProductTree();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				long rootNodeId = reader.ReadInt64();
				instance.RootNodeId = rootNodeId;
				break;
			}
			case 3:
			{
				if (instance == null)
				{
					ClientIToolProductTree created = new ClientIToolProductTree();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				// The current RootNode is passed in so a reference already seen can resolve to the
				// same object. A null result leaves the existing node untouched.
				ClientToolProductTreeNode clientToolProductTreeNode = (ClientToolProductTreeNode)BclHelpers.ReadNetObject(instance.RootNode, reader, 6, typeof(ClientToolProductTreeNode), BclHelpers.NetObjectOptions.AsReference | BclHelpers.NetObjectOptions.UseConstructor);
				if (clientToolProductTreeNode != null)
				{
					instance.RootNode = clientToolProductTreeNode;
				}
				break;
			}
			case 4:
			{
				if (instance == null)
				{
					ClientIToolProductTree created = new ClientIToolProductTree();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				// Suppose the constructor supplies an empty list: three field-4 entries append
				// three nodes to it, and the property is not reassigned. If NonTreeNodes is null
				// instead, a new list receives the three nodes and is assigned afterwards.
				List<ClientToolProductTreeNode> list = instance.NonTreeNodes;
				List<ClientToolProductTreeNode> original = list;
				if (list == null)
				{
					list = new List<ClientToolProductTreeNode>();
				}
				// Repeated entries of the same field are consumed in one pass; TryReadFieldHeader
				// stops at the first different field number.
				int fieldNumber = reader.FieldNumber;
				do
				{
					// Key 6 reads each element through the ItemBase reader, whose wrappers decide
					// the concrete type. The cast then requires that type to be
					// ClientToolProductTreeNode.
					list.Add((ClientToolProductTreeNode)BclHelpers.ReadNetObject(null, reader, 6, typeof(ClientToolProductTreeNode), BclHelpers.NetObjectOptions.AsReference | BclHelpers.NetObjectOptions.UseConstructor));
				}
				while (reader.TryReadFieldHeader(fieldNumber));
				// The property is set only when a new list was created. An existing list is filled
				// in place, so its contents are appended to, not replaced.
				List<ClientToolProductTreeNode> list2 = (original == list) ? null : list;
				if (list2 != null)
				{
					instance.NonTreeNodes = list2;
				}
				break;
			}
			default:
				if (instance == null)
				{
					ClientIToolProductTree created = new ClientIToolProductTree();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				reader.SkipField();
				break;
			}
		}
		if (instance == null)
		{
			ClientIToolProductTree created = new ClientIToolProductTree();
			ProtoReader.NoteObject(created, reader);
			instance = created;
		}
		return instance;
	}

	/// <summary>
	/// This writer covers only what ClientFeatureTree adds: its FeatureIdToTreeNode entries,
	/// RootNodeId and RootNode. It is reached from the field-37 wrapper in the ClientTree writer
	/// and from Serialize key 1.
	/// </summary>
	private static void Write([System.Runtime.InteropServices.In] ClientFeatureTree instance, [System.Runtime.InteropServices.In] ProtoWriter writer)
	{
		if (instance.GetType() != typeof(ClientFeatureTree))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(ClientFeatureTree), instance.GetType());
		}
		// Each dictionary entry goes out as its own field-1 sub-message holding key and value. An
		// empty dictionary writes nothing and reads back as whatever the constructor provides.
		Dictionary<long, ClientFeatureTreeNode> featureIdToTreeNode = instance.FeatureIdToTreeNode;
		if (featureIdToTreeNode != null)
		{
			// Entries follow the dictionary's enumeration order, and each becomes one field-1 body
			// written by the KeyValuePair<long, ClientFeatureTreeNode> writer. That writer sends
			// the node inline through the ItemBase writer rather than through WriteNetObject.
			foreach (KeyValuePair<long, ClientFeatureTreeNode> current in featureIdToTreeNode)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken value = ProtoWriter.StartSubItem(null, writer);
				ProtoWriter destination = writer;
				Write(current, destination);
				ProtoWriter.EndSubItem(value, writer);
			}
		}
		long rootNodeId = instance.RootNodeId;
		if (rootNodeId != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt64(rootNodeId, writer);
		}
		ClientFeatureTreeNode rootNode = instance.RootNode;
		if (rootNode == null)
		{
			return;
		}
		ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
		// Unlike the dictionary values, the root node is written with WriteNetObject under key 6,
		// so it carries a reference key that later occurrences of the same node can point to.
		BclHelpers.WriteNetObject(rootNode, writer, 6, BclHelpers.NetObjectOptions.AsReference | BclHelpers.NetObjectOptions.UseConstructor);
	}

	/// <summary>
	/// This reader mirrors the ClientFeatureTree writer. Field 1 may repeat, and each occurrence is
	/// one dictionary entry, read by the KeyValuePair&lt;long, ClientFeatureTreeNode&gt; reader and
	/// added to the existing or a new dictionary.
	/// </summary>
	private static ClientFeatureTree Read([System.Runtime.InteropServices.In] ClientFeatureTree instance, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
			case 1:
			{
				if (instance == null)
				{
					ClientFeatureTree created = new ClientFeatureTree();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				Dictionary<long, ClientFeatureTreeNode> dictionary = instance.FeatureIdToTreeNode;
				Dictionary<long, ClientFeatureTreeNode> original = dictionary;
				if (dictionary == null)
				{
					dictionary = new Dictionary<long, ClientFeatureTreeNode>();
				}
				// Consecutive field-1 entries are consumed in one pass of the do loop. If other
				// fields sit between them, the outer switch returns here, reads the property again
				// and keeps adding entries.
				int fieldNumber = reader.FieldNumber;
				do
				{
					// Entries are added through ICollection<KeyValuePair>.Add, which behaves like
					// Dictionary.Add. A key already present, from an earlier entry or from a
					// dictionary the constructor filled, throws ArgumentException.
					Dictionary<long, ClientFeatureTreeNode> dictionary2 = dictionary;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					ProtoReader source = reader;
					KeyValuePair<long, ClientFeatureTreeNode> current = default(KeyValuePair<long, ClientFeatureTreeNode>);
					// Each entry starts from the default pair, so an entry without field 1 gets
					// key 0 and one without field 2 gets a null node.
					KeyValuePair<long, ClientFeatureTreeNode> item = Read(current, source);
					ProtoReader.EndSubItem(token, reader);
					((ICollection<KeyValuePair<long, ClientFeatureTreeNode>>)dictionary2).Add(item);
				}
				while (reader.TryReadFieldHeader(fieldNumber));
				Dictionary<long, ClientFeatureTreeNode> dictionary3 = (original == dictionary) ? null : dictionary;
				if (dictionary3 != null)
				{
					instance.FeatureIdToTreeNode = dictionary3;
				}
				break;
			}
			case 2:
			{
				if (instance == null)
				{
					ClientFeatureTree created = new ClientFeatureTree();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				long rootNodeId = reader.ReadInt64();
				instance.RootNodeId = rootNodeId;
				break;
			}
			case 3:
			{
				if (instance == null)
				{
					ClientFeatureTree created = new ClientFeatureTree();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				// Key 6 reads the node through the ItemBase reader, whose wrappers 60 and 33
				// decide the concrete type. The cast requires that type to be
				// ClientFeatureTreeNode.
				ClientFeatureTreeNode clientFeatureTreeNode = (ClientFeatureTreeNode)BclHelpers.ReadNetObject(instance.RootNode, reader, 6, typeof(ClientFeatureTreeNode), BclHelpers.NetObjectOptions.AsReference | BclHelpers.NetObjectOptions.UseConstructor);
				if (clientFeatureTreeNode != null)
				{
					instance.RootNode = clientFeatureTreeNode;
				}
				break;
			}
			default:
				if (instance == null)
				{
					ClientFeatureTree created = new ClientFeatureTree();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				reader.SkipField();
				break;
			}
		}
		if (instance == null)
		{
			ClientFeatureTree created = new ClientFeatureTree();
			ProtoReader.NoteObject(created, reader);
			instance = created;
		}
		return instance;
	}

	/// <summary>
	/// ItemBase is the root of the node hierarchy. ClientTreeNode and its subtypes travel inside
	/// field 60, and ID (field 1) follows.
	/// </summary>
	private static void Write([System.Runtime.InteropServices.In] ItemBase instance, [System.Runtime.InteropServices.In] ProtoWriter writer)
	{
		// The `as` test matches ClientTreeNode and any subclass of it. Feature and tool product
		// nodes therefore also go through field 60, with their own wrapper nested one level deeper
		// inside the ClientTreeNode writer.
		ClientTreeNode clientTreeNode = instance as ClientTreeNode;
		if (clientTreeNode != null)
		{
			ProtoWriter.WriteFieldHeader(60, WireType.String, writer);
			SubItemToken value = ProtoWriter.StartSubItem(null, writer);
			Write(clientTreeNode, writer);
			ProtoWriter.EndSubItem(value, writer);
		}
		else if (instance.GetType() != typeof(ItemBase))
		{
			// Any other ItemBase subclass has no wrapper number and throws. A plain ItemBase
			// writes only its ID.
			TypeModel.ThrowUnexpectedSubtype(typeof(ItemBase), instance.GetType());
		}
		// In bytes from this writer, the reader meets the wrapper before the ID. It therefore
		// builds the concrete node first and then sets ID on it.
		long id = instance.ID;
		if (id != 0L)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt64(id, writer);
		}
	}

	/// <summary>
	/// Take a feature node with ID 42 as this writer emits it. Field 60 arrives while instance is
	/// null, and the null cast flows into the ClientTreeNode reader. There, field 33 reaches the
	/// ClientFeatureTreeNode reader, which creates and registers the node, and name fields 1 to 5
	/// then set names on it. Back here, field 1 sets ID 42 on that same object.
	/// </summary>
	private static ItemBase Read([System.Runtime.InteropServices.In] ItemBase instance, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			// This if/else chain is the same dispatch as the switch in the other readers: 1 is ID,
			// 60 is the node wrapper, and anything else is skipped.
			if (field != 1)
			{
				if (field != 60)
				{
					if (instance == null)
					{
						ItemBase created = new ItemBase();
						ProtoReader.NoteObject(created, reader);
						instance = created;
					}
					reader.SkipField();
				}
				else
				{
					// A plain ItemBase built from an ID read earlier is merged into a
					// ClientTreeNode, keeping the ID.
					if (instance != null && !(instance is ClientTreeNode))
					{
						ClientTreeNode created = new ClientTreeNode();
						ProtoReader.NoteObject(created, reader);
						instance = (ItemBase)ProtoReader.Merge(reader, instance, created);
					}
					// After the branch above, instance is null or a ClientTreeNode, so the cast
					// holds. A null instance lets the ClientTreeNode reader create the node
					// itself.
					ClientTreeNode treeNode = (ClientTreeNode)instance;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					ProtoReader source = reader;
					// Through wrappers 33 and 34, the returned node may be a ClientTreeNode or one
					// of its subtypes. instance takes whatever comes back, so the ID read
					// afterwards lands on the concrete node.
					ClientTreeNode result = Read(treeNode, source);
					ProtoReader.EndSubItem(token, reader);
					instance = result;
				}
			}
			else
			{
				if (instance == null)
				{
					ItemBase created = new ItemBase();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				// A zero ID is omitted by the writer, so a missing field 1 keeps the constructor's
				// value.
				long id = reader.ReadInt64();
				instance.ID = id;
			}
		}
		if (instance == null)
		{
			ItemBase created = new ItemBase();
			ProtoReader.NoteObject(created, reader);
			instance = created;
		}
		return instance;
	}

	/// <summary>
	/// Field 33 wraps feature nodes and field 34 wraps tool product nodes. Names 1 to 5 follow and
	/// are written only when not null.
	/// </summary>
	private static void Write([System.Runtime.InteropServices.In] ClientTreeNode instance, [System.Runtime.InteropServices.In] ProtoWriter writer)
	{
		// Feature nodes are tested first, then tool product nodes. Each wrapper holds only that
		// subtype's fields, and the five name strings of ClientTreeNode follow outside it.
		ClientFeatureTreeNode clientFeatureTreeNode = instance as ClientFeatureTreeNode;
		if (clientFeatureTreeNode != null)
		{
			ProtoWriter.WriteFieldHeader(33, WireType.String, writer);
			SubItemToken value = ProtoWriter.StartSubItem(null, writer);
			Write(clientFeatureTreeNode, writer);
			ProtoWriter.EndSubItem(value, writer);
		}
		else
		{
			ClientToolProductTreeNode clientToolProductTreeNode = instance as ClientToolProductTreeNode;
			if (clientToolProductTreeNode != null)
			{
				ProtoWriter.WriteFieldHeader(34, WireType.String, writer);
				SubItemToken value2 = ProtoWriter.StartSubItem(null, writer);
				Write(clientToolProductTreeNode, writer);
				ProtoWriter.EndSubItem(value2, writer);
			}
			else if (instance.GetType() != typeof(ClientTreeNode))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(ClientTreeNode), instance.GetType());
			}
		}
		// An empty string is not null, so it is written and reads back as an empty string rather
		// than the constructor's value.
		string nodeNameUnique = instance.NodeNameUnique;
		if (nodeNameUnique != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(nodeNameUnique, writer);
		}
		string nodeName = instance.NodeName;
		if (nodeName != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(nodeName, writer);
		}
		string extendedNodeName = instance.ExtendedNodeName;
		if (extendedNodeName != null)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			ProtoWriter.WriteString(extendedNodeName, writer);
		}
		string nodeNameEnglish = instance.NodeNameEnglish;
		if (nodeNameEnglish != null)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
			ProtoWriter.WriteString(nodeNameEnglish, writer);
		}
		string secondaryNodeName = instance.SecondaryNodeName;
		if (secondaryNodeName == null)
		{
			return;
		}
		ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
		ProtoWriter.WriteString(secondaryNodeName, writer);
	}

	/// <summary>
	/// This reader is called from the ItemBase reader inside field 60, or directly through
	/// Deserialize key 2. Field numbers 1 to 5 live in the field-60 body here, so they do not clash
	/// with ItemBase's own field 1.
	/// </summary>
	private static ClientTreeNode Read([System.Runtime.InteropServices.In] ClientTreeNode instance, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
			case 1:
			{
				if (instance == null)
				{
					ClientTreeNode created = new ClientTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				// A null string never overwrites a value the object already holds.
				string text = reader.ReadString();
				if (text != null)
				{
					instance.NodeNameUnique = text;
				}
				break;
			}
			case 2:
			{
				if (instance == null)
				{
					ClientTreeNode created = new ClientTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				string text2 = reader.ReadString();
				if (text2 != null)
				{
					instance.NodeName = text2;
				}
				break;
			}
			case 3:
			{
				if (instance == null)
				{
					ClientTreeNode created = new ClientTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				string text3 = reader.ReadString();
				if (text3 != null)
				{
					instance.ExtendedNodeName = text3;
				}
				break;
			}
			case 4:
			{
				if (instance == null)
				{
					ClientTreeNode created = new ClientTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				string text4 = reader.ReadString();
				if (text4 != null)
				{
					instance.NodeNameEnglish = text4;
				}
				break;
			}
			case 5:
			{
				if (instance == null)
				{
					ClientTreeNode created = new ClientTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				string text5 = reader.ReadString();
				if (text5 != null)
				{
					instance.SecondaryNodeName = text5;
				}
				break;
			}
			case 33:
			{
				// Same merge rule one level down: a ClientTreeNode already holding names is turned
				// into the feature node subtype.
				if (instance != null && !(instance is ClientFeatureTreeNode))
				{
					ClientFeatureTreeNode created = new ClientFeatureTreeNode();
					ProtoReader.NoteObject(created, reader);
					// The returned feature node is what the ItemBase reader gets back and later
					// sets ID on.
					instance = (ClientTreeNode)ProtoReader.Merge(reader, instance, created);
				}
				ClientFeatureTreeNode featureNode = (ClientFeatureTreeNode)instance;
				SubItemToken token3 = ProtoReader.StartSubItem(reader);
				ProtoReader source3 = reader;
				ClientFeatureTreeNode result = Read(featureNode, source3);
				ProtoReader.EndSubItem(token3, reader);
				instance = result;
				break;
			}
			case 34:
			{
				if (instance != null && !(instance is ClientToolProductTreeNode))
				{
					ClientToolProductTreeNode created = new ClientToolProductTreeNode();
					ProtoReader.NoteObject(created, reader);
					// In the tool product branch, the merged or existing ClientToolProductTreeNode
					// receives the field-34 body. Any names read before the wrapper are kept by
					// the merge.
					instance = (ClientTreeNode)ProtoReader.Merge(reader, instance, created);
				}
				ClientToolProductTreeNode productNode = (ClientToolProductTreeNode)instance;
				SubItemToken token2 = ProtoReader.StartSubItem(reader);
				ProtoReader source2 = reader;
				ClientToolProductTreeNode result = Read(productNode, source2);
				ProtoReader.EndSubItem(token2, reader);
				instance = result;
				break;
			}
			default:
				if (instance == null)
				{
					ClientTreeNode created = new ClientTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				reader.SkipField();
				break;
			}
		}
		if (instance == null)
		{
			ClientTreeNode created = new ClientTreeNode();
			ProtoReader.NoteObject(created, reader);
			instance = created;
		}
		return instance;
	}

	/// <summary>
	/// Writes fields 1 to 16 of the feature node in number order. Zero numbers, a false
	/// CacheEnabled and null strings or collections are omitted. Collections are written one field
	/// per element or entry.
	/// </summary>
	private static void Write([System.Runtime.InteropServices.In] ClientFeatureTreeNode instance, [System.Runtime.InteropServices.In] ProtoWriter writer)
	{
		if (instance.GetType() != typeof(ClientFeatureTreeNode))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(ClientFeatureTreeNode), instance.GetType());
		}
		long superclassId = instance.SuperclassId;
		if (superclassId != 0L)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt64(superclassId, writer);
		}
		List<long> classIds = instance.ClassIds;
		if (classIds != null)
		{
			// ClassIds goes out unpacked as one field-2 varint per element, in list order.
			foreach (long current in classIds)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter destination = writer;
				ProtoWriter.WriteInt64(current, destination);
			}
		}
		ClientFeatureTreeNode superclassNode = instance.SuperclassNode;
		if (superclassNode != null)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			// SuperclassNode is written as a net object under key 6. A node reached again through
			// ClassNodes or another node's fields is then written as a reference.
			BclHelpers.WriteNetObject(superclassNode, writer, 6, BclHelpers.NetObjectOptions.AsReference | BclHelpers.NetObjectOptions.UseConstructor);
		}
		List<ClientFeatureTreeNode> classNodes = instance.ClassNodes;
		if (classNodes != null)
		{
			foreach (ClientFeatureTreeNode item in classNodes)
			{
				ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
				// Each ClassNodes element is a separate field-4 net object, written in list order.
				BclHelpers.WriteNetObject(item, writer, 6, BclHelpers.NetObjectOptions.AsReference | BclHelpers.NetObjectOptions.UseConstructor);
			}
		}
		ClientFeatureTree parentClientTree = instance.ParentClientTree;
		if (parentClientTree != null)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
			// The parent tree is written as a reference with key 5 (ClientTree). A node that
			// points back to its tree does not recurse forever; the second visit becomes a
			// reference to the tree already being written.
			BclHelpers.WriteNetObject(parentClientTree, writer, 5, BclHelpers.NetObjectOptions.AsReference | BclHelpers.NetObjectOptions.UseConstructor);
		}
		string featureDescription = instance.FeatureDescription;
		if (featureDescription != null)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
			ProtoWriter.WriteString(featureDescription, writer);
		}
		Dictionary<int, string> featurePropertyIdToCallOut = instance.FeaturePropertyIdToCallOut;
		if (featurePropertyIdToCallOut != null)
		{
			// Each FeaturePropertyIdToCallOut entry becomes one field-7 body: the int key is
			// written every time, and the string only when it is not null.
			foreach (KeyValuePair<int, string> current2 in featurePropertyIdToCallOut)
			{
				ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
				SubItemToken value = ProtoWriter.StartSubItem(null, writer);
				ProtoWriter destination2 = writer;
				Write(current2, destination2);
				ProtoWriter.EndSubItem(value, writer);
			}
		}
		ObjectIdPairEnumerable featurePropertyIdToGroupId = instance.FeaturePropertyIdToGroupId;
		if (featurePropertyIdToGroupId != null)
		{
			// The property is enumerated through IEnumerable<ObjectIdPair>. Each pair is written
			// as a reference with key 11, so a pair object listed twice is stored once.
			foreach (ObjectIdPair current3 in (IEnumerable<ObjectIdPair>)featurePropertyIdToGroupId)
			{
				ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
				BclHelpers.WriteNetObject(current3, writer, 11, BclHelpers.NetObjectOptions.AsReference | BclHelpers.NetObjectOptions.UseConstructor);
			}
		}
		Dictionary<long, string> featureGroupIdToGroupName = instance.FeatureGroupIdToGroupName;
		if (featureGroupIdToGroupName != null)
		{
			foreach (KeyValuePair<long, string> current4 in featureGroupIdToGroupName)
			{
				// FeatureGroupIdToGroupName entries use the same two-field pair layout, with a
				// long key.
				ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
				SubItemToken value2 = ProtoWriter.StartSubItem(null, writer);
				ProtoWriter destination3 = writer;
				Write(current4, destination3);
				ProtoWriter.EndSubItem(value2, writer);
			}
		}
		int featureImageId = instance.FeatureImageId;
		if (featureImageId != 0)
		{
			ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
			// The three int fields 10 to 12 use WriteInt32, matching ReadInt32 in the reader. Zero
			// is omitted for each of them.
			ProtoWriter.WriteInt32(featureImageId, writer);
		}
		int featureRuleId = instance.FeatureRuleId;
		if (featureRuleId != 0)
		{
			ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
			ProtoWriter.WriteInt32(featureRuleId, writer);
		}
		int sequenceCount = instance.SequenceCount;
		if (sequenceCount != 0)
		{
			ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
			ProtoWriter.WriteInt32(sequenceCount, writer);
		}
		// CacheEnabled is written only when true here. A false value is absent and reads back as
		// the constructor default.
		int cacheEnabled = instance.CacheEnabled ? 1 : 0;
		if (cacheEnabled != 0)
		{
			ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(cacheEnabled != 0, writer);
		}
		Dictionary<ClientCacheID, long> cacheChildCount = instance.CacheChildCount;
		if (cacheChildCount != null)
		{
			// Each CacheChildCount entry is a field-14 body: the ClientCacheID key as a nested
			// message, then the count.
			foreach (KeyValuePair<ClientCacheID, long> current5 in cacheChildCount)
			{
				ProtoWriter.WriteFieldHeader(14, WireType.String, writer);
				SubItemToken value3 = ProtoWriter.StartSubItem(null, writer);
				ProtoWriter destination4 = writer;
				Write(current5, destination4);
				ProtoWriter.EndSubItem(value3, writer);
			}
		}
		Dictionary<ClientCacheID, IList<long>> cacheChildItems = instance.CacheChildItems;
		if (cacheChildItems != null)
		{
			// A CacheChildItems entry carries the key message, then one field-2 varint per long in
			// the value list.
			foreach (KeyValuePair<ClientCacheID, IList<long>> current6 in cacheChildItems)
			{
				ProtoWriter.WriteFieldHeader(15, WireType.String, writer);
				SubItemToken value4 = ProtoWriter.StartSubItem(null, writer);
				ProtoWriter destination5 = writer;
				Write(current6, destination5);
				ProtoWriter.EndSubItem(value4, writer);
			}
		}
		Dictionary<ClientCacheID, Dictionary<ItemBase, Dictionary<string, string>>> cacheCalloutTable = instance.CacheCalloutTable;
		if (cacheCalloutTable == null)
		{
			return;
		}
		// CacheCalloutTable nests three levels: the ClientCacheID key, then a field-2 body per
		// ItemBase key holding that key and its string-to-string entries. Nothing in this chain
		// uses WriteNetObject, so an ItemBase key is written in full at each use.
		foreach (KeyValuePair<ClientCacheID, Dictionary<ItemBase, Dictionary<string, string>>> current7 in cacheCalloutTable)
		{
			ProtoWriter.WriteFieldHeader(16, WireType.String, writer);
			SubItemToken value5 = ProtoWriter.StartSubItem(null, writer);
			ProtoWriter destination6 = writer;
			Write(current7, destination6);
			ProtoWriter.EndSubItem(value5, writer);
		}
	}

	/// <summary>
	/// This reader mirrors the feature-node writer for fields 1 to 16. Each collection case reads
	/// the current property first, appends to it when present, and assigns a new collection only
	/// when it had to create one.
	/// </summary>
	private static ClientFeatureTreeNode Read([System.Runtime.InteropServices.In] ClientFeatureTreeNode instance, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
			case 1:
			{
				if (instance == null)
				{
					ClientFeatureTreeNode created = new ClientFeatureTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				long superclassId = reader.ReadInt64();
				instance.SuperclassId = superclassId;
				break;
			}
			case 2:
			{
				if (instance == null)
				{
					ClientFeatureTreeNode created = new ClientFeatureTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				List<long> list = instance.ClassIds;
				List<long> original = list;
				if (list == null)
				{
					list = new List<long>();
				}
				// Packed (length-delimited) and unpacked encodings of the long list are both
				// accepted, so either writer form reads back the same.
				if (reader.WireType != WireType.String)
				{
					// In the unpacked form, each field-2 header carries one varint, and the do
					// loop gathers them in one pass. For example, three headers carrying 7, 8 and
					// 9 add [7, 8, 9] to the list in that order.
					int fieldNumber = reader.FieldNumber;
					do
					{
						list.Add(reader.ReadInt64());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				else
				{
					// In the packed form, a single length-delimited body holds the varints back to
					// back. HasSubValue reports whether another value remains before the body
					// ends.
					SubItemToken token = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Variant, reader))
					{
						list.Add(reader.ReadInt64());
					}
					ProtoReader source = reader;
					ProtoReader.EndSubItem(token, source);
				}
				List<long> list2 = (original == list) ? null : list;
				if (list2 != null)
				{
					instance.ClassIds = list2;
				}
				break;
			}
			case 3:
			{
				if (instance == null)
				{
					ClientFeatureTreeNode created = new ClientFeatureTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				ClientFeatureTreeNode clientFeatureTreeNode = (ClientFeatureTreeNode)BclHelpers.ReadNetObject(instance.SuperclassNode, reader, 6, typeof(ClientFeatureTreeNode), BclHelpers.NetObjectOptions.AsReference | BclHelpers.NetObjectOptions.UseConstructor);
				if (clientFeatureTreeNode != null)
				{
					instance.SuperclassNode = clientFeatureTreeNode;
				}
				break;
			}
			case 4:
			{
				if (instance == null)
				{
					ClientFeatureTreeNode created = new ClientFeatureTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				// If ClassNodes already holds two elements and three field-4 entries arrive, the
				// list ends with five elements, because the existing list is appended to and not
				// cleared.
				List<ClientFeatureTreeNode> list3 = instance.ClassNodes;
				List<ClientFeatureTreeNode> original = list3;
				if (list3 == null)
				{
					list3 = new List<ClientFeatureTreeNode>();
				}
				int fieldNumber2 = reader.FieldNumber;
				do
				{
					// Null is passed as the existing value, so each element is read as a fresh
					// item or as a reference to one already seen.
					list3.Add((ClientFeatureTreeNode)BclHelpers.ReadNetObject(null, reader, 6, typeof(ClientFeatureTreeNode), BclHelpers.NetObjectOptions.AsReference | BclHelpers.NetObjectOptions.UseConstructor));
				}
				while (reader.TryReadFieldHeader(fieldNumber2));
				List<ClientFeatureTreeNode> list4 = (original == list3) ? null : list3;
				if (list4 != null)
				{
					instance.ClassNodes = list4;
				}
				break;
			}
			case 5:
			{
				if (instance == null)
				{
					ClientFeatureTreeNode created = new ClientFeatureTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				// The parent tree is read under key 5 through the ClientTree reader, so the
				// wrapper in its body decides the concrete type. The cast requires that type to be
				// ClientFeatureTree.
				ClientFeatureTree clientFeatureTree = (ClientFeatureTree)BclHelpers.ReadNetObject(instance.ParentClientTree, reader, 5, typeof(ClientFeatureTree), BclHelpers.NetObjectOptions.AsReference | BclHelpers.NetObjectOptions.UseConstructor);
				if (clientFeatureTree != null)
				{
					instance.ParentClientTree = clientFeatureTree;
				}
				break;
			}
			case 6:
			{
				if (instance == null)
				{
					ClientFeatureTreeNode created = new ClientFeatureTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				string text = reader.ReadString();
				if (text != null)
				{
					instance.FeatureDescription = text;
				}
				break;
			}
			case 7:
			{
				if (instance == null)
				{
					ClientFeatureTreeNode created = new ClientFeatureTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				// FeaturePropertyIdToCallOut entries are read by the KeyValuePair<int, string>
				// reader starting from the default pair. An entry without field 1 therefore gets
				// key 0, and a duplicate key throws on Add.
				Dictionary<int, string> dictionary = instance.FeaturePropertyIdToCallOut;
				Dictionary<int, string> original = dictionary;
				if (dictionary == null)
				{
					dictionary = new Dictionary<int, string>();
				}
				int fieldNumber3 = reader.FieldNumber;
				do
				{
					Dictionary<int, string> dictionary2 = dictionary;
					SubItemToken token2 = ProtoReader.StartSubItem(reader);
					ProtoReader source2 = reader;
					KeyValuePair<int, string> current = default(KeyValuePair<int, string>);
					KeyValuePair<int, string> item = Read(current, source2);
					ProtoReader.EndSubItem(token2, reader);
					((ICollection<KeyValuePair<int, string>>)dictionary2).Add(item);
				}
				while (reader.TryReadFieldHeader(fieldNumber3));
				Dictionary<int, string> dictionary3 = (original == dictionary) ? null : dictionary;
				if (dictionary3 != null)
				{
					instance.FeaturePropertyIdToCallOut = dictionary3;
				}
				break;
			}
			case 8:
			{
				if (instance == null)
				{
					ClientFeatureTreeNode created = new ClientFeatureTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				ObjectIdPairEnumerable objectIdPairEnumerable = instance.FeaturePropertyIdToGroupId;
				ObjectIdPairEnumerable original = objectIdPairEnumerable;
				if (objectIdPairEnumerable == null)
				{
					// A new ObjectIdPairEnumerable is created only when the property is null. Its
					// Add receives each pair, which is a shared object wherever the writer stored
					// a reference.
					objectIdPairEnumerable = new ObjectIdPairEnumerable();
				}
				int fieldNumber4 = reader.FieldNumber;
				do
				{
					// Pairs are read under key 11 with null as the existing value. Each element is
					// therefore either a new ObjectIdPair or the pair already read for that
					// reference.
					objectIdPairEnumerable.Add((ObjectIdPair)BclHelpers.ReadNetObject(null, reader, 11, typeof(ObjectIdPair), BclHelpers.NetObjectOptions.AsReference | BclHelpers.NetObjectOptions.UseConstructor));
				}
				while (reader.TryReadFieldHeader(fieldNumber4));
				// The comparison uses object references, so it only tells whether a new collection
				// was made, whatever equality the type defines.
				ObjectIdPairEnumerable objectIdPairEnumerable2 = ((object)original == (object)objectIdPairEnumerable) ? null : objectIdPairEnumerable;
				if (objectIdPairEnumerable2 != null)
				{
					instance.FeaturePropertyIdToGroupId = objectIdPairEnumerable2;
				}
				break;
			}
			case 9:
			{
				if (instance == null)
				{
					ClientFeatureTreeNode created = new ClientFeatureTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				// Each FeatureGroupIdToGroupName entry takes its long key from field 1 and its
				// name from field 2. A missing name stays null.
				Dictionary<long, string> dictionary4 = instance.FeatureGroupIdToGroupName;
				Dictionary<long, string> original = dictionary4;
				if (dictionary4 == null)
				{
					dictionary4 = new Dictionary<long, string>();
				}
				int fieldNumber5 = reader.FieldNumber;
				do
				{
					Dictionary<long, string> dictionary5 = dictionary4;
					SubItemToken token3 = ProtoReader.StartSubItem(reader);
					ProtoReader source3 = reader;
					KeyValuePair<long, string> current2 = default(KeyValuePair<long, string>);
					KeyValuePair<long, string> item2 = Read(current2, source3);
					ProtoReader.EndSubItem(token3, reader);
					((ICollection<KeyValuePair<long, string>>)dictionary5).Add(item2);
				}
				while (reader.TryReadFieldHeader(fieldNumber5));
				Dictionary<long, string> dictionary6 = (original == dictionary4) ? null : dictionary4;
				if (dictionary6 != null)
				{
					instance.FeatureGroupIdToGroupName = dictionary6;
				}
				break;
			}
			case 10:
			{
				if (instance == null)
				{
					ClientFeatureTreeNode created = new ClientFeatureTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				int featureImageId = reader.ReadInt32();
				instance.FeatureImageId = featureImageId;
				break;
			}
			case 11:
			{
				if (instance == null)
				{
					ClientFeatureTreeNode created = new ClientFeatureTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				int featureRuleId = reader.ReadInt32();
				instance.FeatureRuleId = featureRuleId;
				break;
			}
			case 12:
			{
				if (instance == null)
				{
					ClientFeatureTreeNode created = new ClientFeatureTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				int sequenceCount = reader.ReadInt32();
				instance.SequenceCount = sequenceCount;
				break;
			}
			case 13:
			{
				if (instance == null)
				{
					ClientFeatureTreeNode created = new ClientFeatureTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				// ReadBoolean sets CacheEnabled from the stored value. When field 13 is absent,
				// the property keeps what the constructor set.
				bool cacheEnabled = reader.ReadBoolean();
				instance.CacheEnabled = cacheEnabled;
				break;
			}
			case 14:
			{
				if (instance == null)
				{
					ClientFeatureTreeNode created = new ClientFeatureTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				// Each field-14 body is read by the KeyValuePair<ClientCacheID, long> reader. The
				// key is a freshly read ClientCacheID object, so the dictionary relies on
				// ClientCacheID's own equality to match keys.
				Dictionary<ClientCacheID, long> dictionary7 = instance.CacheChildCount;
				Dictionary<ClientCacheID, long> original = dictionary7;
				if (dictionary7 == null)
				{
					dictionary7 = new Dictionary<ClientCacheID, long>();
				}
				int fieldNumber6 = reader.FieldNumber;
				do
				{
					Dictionary<ClientCacheID, long> dictionary8 = dictionary7;
					SubItemToken token4 = ProtoReader.StartSubItem(reader);
					ProtoReader source4 = reader;
					KeyValuePair<ClientCacheID, long> current3 = default(KeyValuePair<ClientCacheID, long>);
					KeyValuePair<ClientCacheID, long> item3 = Read(current3, source4);
					ProtoReader.EndSubItem(token4, reader);
					((ICollection<KeyValuePair<ClientCacheID, long>>)dictionary8).Add(item3);
				}
				while (reader.TryReadFieldHeader(fieldNumber6));
				Dictionary<ClientCacheID, long> dictionary9 = (original == dictionary7) ? null : dictionary7;
				if (dictionary9 != null)
				{
					instance.CacheChildCount = dictionary9;
				}
				break;
			}
			case 15:
			{
				if (instance == null)
				{
					ClientFeatureTreeNode created = new ClientFeatureTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				// CacheChildItems values come back as a List<long> that the entry reader creates.
				// The default pair it starts from has a null value, so the list appears only when
				// field 2 is present.
				Dictionary<ClientCacheID, IList<long>> dictionary10 = instance.CacheChildItems;
				Dictionary<ClientCacheID, IList<long>> original = dictionary10;
				if (dictionary10 == null)
				{
					dictionary10 = new Dictionary<ClientCacheID, IList<long>>();
				}
				int fieldNumber7 = reader.FieldNumber;
				do
				{
					Dictionary<ClientCacheID, IList<long>> dictionary11 = dictionary10;
					SubItemToken token5 = ProtoReader.StartSubItem(reader);
					ProtoReader source5 = reader;
					KeyValuePair<ClientCacheID, IList<long>> current4 = default(KeyValuePair<ClientCacheID, IList<long>>);
					KeyValuePair<ClientCacheID, IList<long>> item4 = Read(current4, source5);
					ProtoReader.EndSubItem(token5, reader);
					((ICollection<KeyValuePair<ClientCacheID, IList<long>>>)dictionary11).Add(item4);
				}
				while (reader.TryReadFieldHeader(fieldNumber7));
				Dictionary<ClientCacheID, IList<long>> dictionary12 = (original == dictionary10) ? null : dictionary10;
				if (dictionary12 != null)
				{
					instance.CacheChildItems = dictionary12;
				}
				break;
			}
			case 16:
			{
				if (instance == null)
				{
					ClientFeatureTreeNode created = new ClientFeatureTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				// CacheCalloutTable entries are read three levels deep: the ClientCacheID key, the
				// ItemBase-keyed inner entries, then the string pairs. Each level builds a new
				// dictionary because it starts from a default pair.
				Dictionary<ClientCacheID, Dictionary<ItemBase, Dictionary<string, string>>> dictionary13 = instance.CacheCalloutTable;
				Dictionary<ClientCacheID, Dictionary<ItemBase, Dictionary<string, string>>> original = dictionary13;
				if (dictionary13 == null)
				{
					dictionary13 = new Dictionary<ClientCacheID, Dictionary<ItemBase, Dictionary<string, string>>>();
				}
				int fieldNumber8 = reader.FieldNumber;
				do
				{
					Dictionary<ClientCacheID, Dictionary<ItemBase, Dictionary<string, string>>> dictionary14 = dictionary13;
					SubItemToken token6 = ProtoReader.StartSubItem(reader);
					ProtoReader source6 = reader;
					KeyValuePair<ClientCacheID, Dictionary<ItemBase, Dictionary<string, string>>> current5 = default(KeyValuePair<ClientCacheID, Dictionary<ItemBase, Dictionary<string, string>>>);
					KeyValuePair<ClientCacheID, Dictionary<ItemBase, Dictionary<string, string>>> item5 = Read(current5, source6);
					ProtoReader.EndSubItem(token6, reader);
					((ICollection<KeyValuePair<ClientCacheID, Dictionary<ItemBase, Dictionary<string, string>>>>)dictionary14).Add(item5);
				}
				while (reader.TryReadFieldHeader(fieldNumber8));
				Dictionary<ClientCacheID, Dictionary<ItemBase, Dictionary<string, string>>> dictionary15 = (original == dictionary13) ? null : dictionary13;
				if (dictionary15 != null)
				{
					instance.CacheCalloutTable = dictionary15;
				}
				break;
			}
			default:
				if (instance == null)
				{
					ClientFeatureTreeNode created = new ClientFeatureTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				reader.SkipField();
				break;
			}
		}
		if (instance == null)
		{
			ClientFeatureTreeNode created = new ClientFeatureTreeNode();
			ProtoReader.NoteObject(created, reader);
			instance = created;
		}
		return instance;
	}

	/// <summary>
	/// Writes the tool product node's fields 1 to 12. Id lists are unpacked varints, linked nodes
	/// are key-6 net objects, and the two dictionaries are written entry by entry as nested pair
	/// bodies.
	/// </summary>
	private static void Write([System.Runtime.InteropServices.In] ClientToolProductTreeNode instance, [System.Runtime.InteropServices.In] ProtoWriter writer)
	{
		if (instance.GetType() != typeof(ClientToolProductTreeNode))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(ClientToolProductTreeNode), instance.GetType());
		}
		// Ids are written before node objects, and both id lists go out unpacked as one varint per
		// element.
		IList<long> parentNodeIds = instance.ParentNodeIds;
		if (parentNodeIds != null)
		{
			foreach (long current in parentNodeIds)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter destination = writer;
				ProtoWriter.WriteInt64(current, destination);
			}
		}
		IList<long> childNodeIds = instance.ChildNodeIds;
		if (childNodeIds != null)
		{
			foreach (long current2 in childNodeIds)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter destination2 = writer;
				ProtoWriter.WriteInt64(current2, destination2);
			}
		}
		IList<ClientToolProductTreeNode> parentNodes = instance.ParentNodes;
		if (parentNodes != null)
		{
			// Parent and child links can point back at each other. With key-6 reference tracking,
			// each node body is written once and every later link to it becomes a reference.
			foreach (ClientToolProductTreeNode item in parentNodes)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
				BclHelpers.WriteNetObject(item, writer, 6, BclHelpers.NetObjectOptions.AsReference | BclHelpers.NetObjectOptions.UseConstructor);
			}
		}
		IList<ClientToolProductTreeNode> childNodes = instance.ChildNodes;
		if (childNodes != null)
		{
			foreach (ClientToolProductTreeNode item2 in childNodes)
			{
				ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
				BclHelpers.WriteNetObject(item2, writer, 6, BclHelpers.NetObjectOptions.AsReference | BclHelpers.NetObjectOptions.UseConstructor);
			}
		}
		// Unlike the feature node, CacheEnabled is always written here, even when false, so a
		// false value survives a constructor that defaults to true.
		int cacheEnabled = instance.CacheEnabled ? 1 : 0;
		ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
		ProtoWriter destination3 = writer;
		ProtoWriter.WriteBoolean(cacheEnabled != 0, destination3);
		Dictionary<ClientCacheID, long> cacheChildCount = instance.CacheChildCount;
		if (cacheChildCount != null)
		{
			foreach (KeyValuePair<ClientCacheID, long> current3 in cacheChildCount)
			{
				// CacheChildCount uses field 6 here but field 14 in the feature node. The pair
				// layout inside is the same.
				ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
				SubItemToken value = ProtoWriter.StartSubItem(null, writer);
				ProtoWriter destination4 = writer;
				Write(current3, destination4);
				ProtoWriter.EndSubItem(value, writer);
			}
		}
		// IsTerminalNode is written only when true.
		int isTerminalNode = instance.IsTerminalNode ? 1 : 0;
		if (isTerminalNode != 0)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(isTerminalNode != 0, writer);
		}
		IList<string> descriptionBullets = instance.DescriptionBullets;
		if (descriptionBullets != null)
		{
			foreach (string current4 in descriptionBullets)
			{
				// Bullets are written in list order, one field-8 string each.
				ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
				ProtoWriter destination5 = writer;
				ProtoWriter.WriteString(current4, destination5);
			}
		}
		IList<long> logicalChildren = instance.LogicalChildren;
		if (logicalChildren != null)
		{
			foreach (long current5 in logicalChildren)
			{
				ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
				ProtoWriter destination6 = writer;
				ProtoWriter.WriteInt64(current5, destination6);
			}
		}
		long logicalLevel = instance.LogicalLevel;
		// LogicalLevel is a long, and zero is omitted.
		if (logicalLevel != 0L)
		{
			ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
			ProtoWriter.WriteInt64(logicalLevel, writer);
		}
		Dictionary<NodeImageType, IList<string>> imageTypeToId = instance.ImageTypeToId;
		if (imageTypeToId != null)
		{
			foreach (KeyValuePair<NodeImageType, IList<string>> current6 in imageTypeToId)
			{
				// Each image-type entry carries the enum as wire value 0 to 15 in field 1 and the
				// id strings as repeated field 2.
				ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
				SubItemToken value2 = ProtoWriter.StartSubItem(null, writer);
				ProtoWriter destination7 = writer;
				Write(current6, destination7);
				ProtoWriter.EndSubItem(value2, writer);
			}
		}
		Dictionary<TechnicalDocType, string> technicalDocsUrls = instance.TechnicalDocsUrls;
		if (technicalDocsUrls == null)
		{
			return;
		}
		// Each TechnicalDocsUrls entry writes the enum as wire value 0 to 6, and the string only
		// when it is not null.
		foreach (KeyValuePair<TechnicalDocType, string> current7 in technicalDocsUrls)
		{
			ProtoWriter.WriteFieldHeader(12, WireType.String, writer);
			SubItemToken value3 = ProtoWriter.StartSubItem(null, writer);
			ProtoWriter destination8 = writer;
			Write(current7, destination8);
			ProtoWriter.EndSubItem(value3, writer);
		}
	}

	/// <summary>
	/// This reader mirrors the tool product node writer. Id lists accept packed or unpacked input,
	/// linked-node lists read key-6 net objects, and each list or dictionary is appended to when
	/// the property already holds one.
	/// </summary>
	private static ClientToolProductTreeNode Read([System.Runtime.InteropServices.In] ClientToolProductTreeNode instance, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
			case 1:
			{
				if (instance == null)
				{
					ClientToolProductTreeNode created = new ClientToolProductTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				// When ParentNodeIds is null, a List<long> is created and assigned after reading.
				IList<long> list = instance.ParentNodeIds;
				IList<long> original = list;
				if (list == null)
				{
					list = new List<long>();
				}
				// A WireType.String header on an id field means the packed form. Any other wire
				// type is read as single varints.
				if (reader.WireType != WireType.String)
				{
					int fieldNumber = reader.FieldNumber;
					do
					{
						list.Add(reader.ReadInt64());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				else
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Variant, reader))
					{
						list.Add(reader.ReadInt64());
					}
					ProtoReader source = reader;
					ProtoReader.EndSubItem(token, source);
				}
				IList<long> list2 = (original == list) ? null : list;
				if (list2 != null)
				{
					instance.ParentNodeIds = list2;
				}
				break;
			}
			case 2:
			{
				if (instance == null)
				{
					ClientToolProductTreeNode created = new ClientToolProductTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				IList<long> list3 = instance.ChildNodeIds;
				IList<long> original = list3;
				if (list3 == null)
				{
					list3 = new List<long>();
				}
				if (reader.WireType != WireType.String)
				{
					int fieldNumber2 = reader.FieldNumber;
					do
					{
						list3.Add(reader.ReadInt64());
					}
					while (reader.TryReadFieldHeader(fieldNumber2));
				}
				else
				{
					SubItemToken token2 = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Variant, reader))
					{
						list3.Add(reader.ReadInt64());
					}
					ProtoReader source2 = reader;
					ProtoReader.EndSubItem(token2, source2);
				}
				IList<long> list4 = (original == list3) ? null : list3;
				if (list4 != null)
				{
					instance.ChildNodeIds = list4;
				}
				break;
			}
			case 3:
			{
				if (instance == null)
				{
					ClientToolProductTreeNode created = new ClientToolProductTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				// ParentNodes elements come back through the ItemBase reader under key 6. A parent
				// read earlier in the stream is therefore returned as that same object.
				IList<ClientToolProductTreeNode> list5 = instance.ParentNodes;
				IList<ClientToolProductTreeNode> original = list5;
				if (list5 == null)
				{
					list5 = new List<ClientToolProductTreeNode>();
				}
				int fieldNumber3 = reader.FieldNumber;
				do
				{
					list5.Add((ClientToolProductTreeNode)BclHelpers.ReadNetObject(null, reader, 6, typeof(ClientToolProductTreeNode), BclHelpers.NetObjectOptions.AsReference | BclHelpers.NetObjectOptions.UseConstructor));
				}
				while (reader.TryReadFieldHeader(fieldNumber3));
				IList<ClientToolProductTreeNode> list6 = (original == list5) ? null : list5;
				if (list6 != null)
				{
					instance.ParentNodes = list6;
				}
				break;
			}
			case 4:
			{
				if (instance == null)
				{
					ClientToolProductTreeNode created = new ClientToolProductTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				IList<ClientToolProductTreeNode> list7 = instance.ChildNodes;
				IList<ClientToolProductTreeNode> original = list7;
				if (list7 == null)
				{
					list7 = new List<ClientToolProductTreeNode>();
				}
				int fieldNumber4 = reader.FieldNumber;
				do
				{
					list7.Add((ClientToolProductTreeNode)BclHelpers.ReadNetObject(null, reader, 6, typeof(ClientToolProductTreeNode), BclHelpers.NetObjectOptions.AsReference | BclHelpers.NetObjectOptions.UseConstructor));
				}
				while (reader.TryReadFieldHeader(fieldNumber4));
				IList<ClientToolProductTreeNode> list8 = (original == list7) ? null : list7;
				if (list8 != null)
				{
					instance.ChildNodes = list8;
				}
				break;
			}
			case 5:
			{
				if (instance == null)
				{
					ClientToolProductTreeNode created = new ClientToolProductTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				// Field 5 is read whenever present, so the stored CacheEnabled value overrides the
				// constructor's default.
				bool cacheEnabled = reader.ReadBoolean();
				instance.CacheEnabled = cacheEnabled;
				break;
			}
			case 6:
			{
				if (instance == null)
				{
					ClientToolProductTreeNode created = new ClientToolProductTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				Dictionary<ClientCacheID, long> dictionary = instance.CacheChildCount;
				Dictionary<ClientCacheID, long> original = dictionary;
				if (dictionary == null)
				{
					dictionary = new Dictionary<ClientCacheID, long>();
				}
				// Entries are added with ICollection.Add, so a repeated ClientCacheID key throws.
				// Whether two read keys count as equal depends on ClientCacheID's equality.
				int fieldNumber5 = reader.FieldNumber;
				do
				{
					Dictionary<ClientCacheID, long> dictionary2 = dictionary;
					SubItemToken token3 = ProtoReader.StartSubItem(reader);
					ProtoReader source3 = reader;
					KeyValuePair<ClientCacheID, long> current = default(KeyValuePair<ClientCacheID, long>);
					KeyValuePair<ClientCacheID, long> item = Read(current, source3);
					ProtoReader.EndSubItem(token3, reader);
					((ICollection<KeyValuePair<ClientCacheID, long>>)dictionary2).Add(item);
				}
				while (reader.TryReadFieldHeader(fieldNumber5));
				Dictionary<ClientCacheID, long> dictionary3 = (original == dictionary) ? null : dictionary;
				if (dictionary3 != null)
				{
					instance.CacheChildCount = dictionary3;
				}
				break;
			}
			case 7:
			{
				if (instance == null)
				{
					ClientToolProductTreeNode created = new ClientToolProductTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				bool isTerminalNode = reader.ReadBoolean();
				instance.IsTerminalNode = isTerminalNode;
				break;
			}
			case 8:
			{
				if (instance == null)
				{
					ClientToolProductTreeNode created = new ClientToolProductTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				// When the property already holds bullets, the bullets read here are appended
				// after them.
				IList<string> list9 = instance.DescriptionBullets;
				IList<string> original = list9;
				if (list9 == null)
				{
					list9 = new List<string>();
				}
				int fieldNumber6 = reader.FieldNumber;
				do
				{
					// ReadString yields an empty string for an empty field, so a bullet list keeps
					// its entry count.
					list9.Add(reader.ReadString());
				}
				while (reader.TryReadFieldHeader(fieldNumber6));
				IList<string> list10 = (original == list9) ? null : list9;
				if (list10 != null)
				{
					instance.DescriptionBullets = list10;
				}
				break;
			}
			case 9:
			{
				if (instance == null)
				{
					ClientToolProductTreeNode created = new ClientToolProductTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				// LogicalChildren accepts both id encodings, like the other long lists.
				IList<long> list11 = instance.LogicalChildren;
				IList<long> original = list11;
				if (list11 == null)
				{
					list11 = new List<long>();
				}
				if (reader.WireType != WireType.String)
				{
					int fieldNumber7 = reader.FieldNumber;
					do
					{
						list11.Add(reader.ReadInt64());
					}
					while (reader.TryReadFieldHeader(fieldNumber7));
				}
				else
				{
					SubItemToken token4 = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Variant, reader))
					{
						list11.Add(reader.ReadInt64());
					}
					ProtoReader source4 = reader;
					ProtoReader.EndSubItem(token4, source4);
				}
				IList<long> list12 = (original == list11) ? null : list11;
				if (list12 != null)
				{
					instance.LogicalChildren = list12;
				}
				break;
			}
			case 10:
			{
				if (instance == null)
				{
					ClientToolProductTreeNode created = new ClientToolProductTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				long logicalLevel = reader.ReadInt64();
				instance.LogicalLevel = logicalLevel;
				break;
			}
			case 11:
			{
				if (instance == null)
				{
					ClientToolProductTreeNode created = new ClientToolProductTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				// ImageTypeToId keys are decoded from the fixed wire values, so a stored value
				// outside 0 to 15 throws from the entry reader.
				Dictionary<NodeImageType, IList<string>> dictionary4 = instance.ImageTypeToId;
				Dictionary<NodeImageType, IList<string>> original = dictionary4;
				if (dictionary4 == null)
				{
					dictionary4 = new Dictionary<NodeImageType, IList<string>>();
				}
				int fieldNumber8 = reader.FieldNumber;
				do
				{
					Dictionary<NodeImageType, IList<string>> dictionary5 = dictionary4;
					SubItemToken token5 = ProtoReader.StartSubItem(reader);
					ProtoReader source5 = reader;
					KeyValuePair<NodeImageType, IList<string>> current2 = default(KeyValuePair<NodeImageType, IList<string>>);
					KeyValuePair<NodeImageType, IList<string>> item2 = Read(current2, source5);
					ProtoReader.EndSubItem(token5, reader);
					((ICollection<KeyValuePair<NodeImageType, IList<string>>>)dictionary5).Add(item2);
				}
				while (reader.TryReadFieldHeader(fieldNumber8));
				Dictionary<NodeImageType, IList<string>> dictionary6 = (original == dictionary4) ? null : dictionary4;
				if (dictionary6 != null)
				{
					instance.ImageTypeToId = dictionary6;
				}
				break;
			}
			case 12:
			{
				if (instance == null)
				{
					ClientToolProductTreeNode created = new ClientToolProductTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				// TechnicalDocsUrls keys likewise accept only wire values 0 to 6.
				Dictionary<TechnicalDocType, string> dictionary7 = instance.TechnicalDocsUrls;
				Dictionary<TechnicalDocType, string> original = dictionary7;
				if (dictionary7 == null)
				{
					dictionary7 = new Dictionary<TechnicalDocType, string>();
				}
				int fieldNumber9 = reader.FieldNumber;
				do
				{
					Dictionary<TechnicalDocType, string> dictionary8 = dictionary7;
					SubItemToken token6 = ProtoReader.StartSubItem(reader);
					ProtoReader source6 = reader;
					KeyValuePair<TechnicalDocType, string> current3 = default(KeyValuePair<TechnicalDocType, string>);
					KeyValuePair<TechnicalDocType, string> item3 = Read(current3, source6);
					ProtoReader.EndSubItem(token6, reader);
					((ICollection<KeyValuePair<TechnicalDocType, string>>)dictionary8).Add(item3);
				}
				while (reader.TryReadFieldHeader(fieldNumber9));
				Dictionary<TechnicalDocType, string> dictionary9 = (original == dictionary7) ? null : dictionary7;
				if (dictionary9 != null)
				{
					instance.TechnicalDocsUrls = dictionary9;
				}
				break;
			}
			default:
				if (instance == null)
				{
					ClientToolProductTreeNode created = new ClientToolProductTreeNode();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				reader.SkipField();
				break;
			}
		}
		if (instance == null)
		{
			ClientToolProductTreeNode created = new ClientToolProductTreeNode();
			ProtoReader.NoteObject(created, reader);
			instance = created;
		}
		return instance;
	}

	/// <summary>
	/// The enum wire values 0 to 15 are fixed here independently of the enum's numeric values.
	/// Reordering the enum does not change stored data, but a new member must be added to both this
	/// map and the reader.
	/// </summary>
	private static void Write([System.Runtime.InteropServices.In] NodeImageType instance, [System.Runtime.InteropServices.In] ProtoWriter writer)
	{
		// The field header is written first, then the mapped value. For example, GenericLevel3
		// goes out as 8, and the reader maps 8 back to GenericLevel3.
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		switch (instance)
		{
		case NodeImageType.PrimaryFeature:
			ProtoWriter.WriteInt32(0, writer);
			return;
		case NodeImageType.SecondaryFeature:
			ProtoWriter.WriteInt32(1, writer);
			return;
		case NodeImageType.ProblemFeature:
			ProtoWriter.WriteInt32(2, writer);
			return;
		case NodeImageType.MissingFeature:
			ProtoWriter.WriteInt32(3, writer);
			return;
		case NodeImageType.VideoFeature:
			ProtoWriter.WriteInt32(4, writer);
			return;
		case NodeImageType.FavoriteFeature:
			ProtoWriter.WriteInt32(5, writer);
			return;
		case NodeImageType.GenericLevel1:
			ProtoWriter.WriteInt32(6, writer);
			return;
		case NodeImageType.GenericLevel2:
			ProtoWriter.WriteInt32(7, writer);
			return;
		case NodeImageType.GenericLevel3:
			ProtoWriter.WriteInt32(8, writer);
			return;
		case NodeImageType.GenericLevel4:
			ProtoWriter.WriteInt32(9, writer);
			return;
		case NodeImageType.GenericLevel5:
			ProtoWriter.WriteInt32(10, writer);
			return;
		case NodeImageType.GenericLevel6:
			ProtoWriter.WriteInt32(11, writer);
			return;
		case NodeImageType.GenericLevel7:
			ProtoWriter.WriteInt32(12, writer);
			return;
		case NodeImageType.GenericLevel8:
			ProtoWriter.WriteInt32(13, writer);
			return;
		case NodeImageType.GenericLevel9:
			ProtoWriter.WriteInt32(14, writer);
			return;
		case NodeImageType.GenericLevel10:
			ProtoWriter.WriteInt32(15, writer);
			return;
		default:
			// An enum value with no mapping throws instead of writing an unreadable value.
			ProtoWriter.ThrowEnumException(writer, instance);
			return;
		}
	}

	private static NodeImageType Read([System.Runtime.InteropServices.In] NodeImageType instance, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		// The value is read at the current field, so the caller must already have consumed its
		// header. This reader has no header loop.
		int raw = reader.ReadInt32();
		// The initial value is never returned for unknown input, because ThrowEnumException
		// throws.
		NodeImageType result = NodeImageType.PrimaryFeature;
		switch (raw)
		{
		case 0:
			result = NodeImageType.PrimaryFeature;
			break;
		case 1:
			result = NodeImageType.SecondaryFeature;
			break;
		case 2:
			result = NodeImageType.ProblemFeature;
			break;
		case 3:
			result = NodeImageType.MissingFeature;
			break;
		case 4:
			result = NodeImageType.VideoFeature;
			break;
		case 5:
			result = NodeImageType.FavoriteFeature;
			break;
		case 6:
			result = NodeImageType.GenericLevel1;
			break;
		case 7:
			result = NodeImageType.GenericLevel2;
			break;
		case 8:
			result = NodeImageType.GenericLevel3;
			break;
		case 9:
			result = NodeImageType.GenericLevel4;
			break;
		case 10:
			result = NodeImageType.GenericLevel5;
			break;
		case 11:
			result = NodeImageType.GenericLevel6;
			break;
		case 12:
			result = NodeImageType.GenericLevel7;
			break;
		case 13:
			result = NodeImageType.GenericLevel8;
			break;
		case 14:
			result = NodeImageType.GenericLevel9;
			break;
		case 15:
			result = NodeImageType.GenericLevel10;
			break;
		default:
			reader.ThrowEnumException(typeof(NodeImageType), raw);
			break;
		}
		return result;
	}

	/// <summary>
	/// TypedProperty carries no fields; only its exact type is checked.
	/// </summary>
	private static void Write([System.Runtime.InteropServices.In] TypedProperty instance, [System.Runtime.InteropServices.In] ProtoWriter writer)
	{
		if (instance.GetType() != typeof(TypedProperty))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(TypedProperty), instance.GetType());
		}
	}

	/// <summary>
	/// Every field of TypedProperty is skipped, but an instance is still created and registered.
	/// </summary>
	private static TypedProperty Read([System.Runtime.InteropServices.In] TypedProperty instance, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		// The loop drains the message body so the reader ends up past it, and the instance is
		// created on the first field.
		while (reader.ReadFieldHeader() > 0)
		{
			if (instance == null)
			{
				TypedProperty created = new TypedProperty();
				ProtoReader.NoteObject(created, reader);
				instance = created;
			}
			reader.SkipField();
		}
		if (instance == null)
		{
			TypedProperty created = new TypedProperty();
			ProtoReader.NoteObject(created, reader);
			instance = created;
		}
		return instance;
	}

	private static void Write([System.Runtime.InteropServices.In] KeyValuePair<long, ClientFeatureTreeNode> instance, [System.Runtime.InteropServices.In] ProtoWriter writer)
	{
		long key = instance.Key;
		// The key is always written, even when zero, so entries keyed by 0 keep their key.
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter destination = writer;
		ProtoWriter.WriteInt64(key, destination);
		ClientFeatureTreeNode value = instance.Value;
		if (value == null)
		{
			return;
		}
		ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
		// Passing the value to StartSubItem lets protobuf-net detect the same node nested inside
		// itself. The value goes through the ItemBase writer, so its subtype wrapper is kept.
		SubItemToken value2 = ProtoWriter.StartSubItem(value, writer);
		Write((ItemBase)value, writer);
		ProtoWriter.EndSubItem(value2, writer);
	}

	private static KeyValuePair<long, ClientFeatureTreeNode> Read([System.Runtime.InteropServices.In] KeyValuePair<long, ClientFeatureTreeNode> instance, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		// The pair is rebuilt from these two locals at the end, so fields can arrive in either
		// order. A repeated field 1 overwrites the key, and a repeated field 2 merges into the
		// node already read.
		long key = instance.Key;
		ClientFeatureTreeNode value = instance.Value;
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (field != 1)
			{
				if (field != 2)
				{
					reader.SkipField();
				}
				else
				{
					ClientFeatureTreeNode existing = value;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					ProtoReader source = reader;
					// The ItemBase reader returns the concrete type chosen by the nested wrappers.
					// The cast fails if the entry holds a node of another subtype.
					ClientFeatureTreeNode clientFeatureTreeNode = (ClientFeatureTreeNode)Read((ItemBase)existing, source);
					ProtoReader.EndSubItem(token, reader);
					if (clientFeatureTreeNode != null)
					{
						value = clientFeatureTreeNode;
					}
				}
			}
			else
			{
				key = reader.ReadInt64();
			}
		}
		// A KeyValuePair cannot be changed in place, so a new pair is built. The caller adds it to
		// its dictionary.
		instance = new KeyValuePair<long, ClientFeatureTreeNode>(key, value);
		return instance;
	}

	private static void Write([System.Runtime.InteropServices.In] KeyValuePair<int, string> instance, [System.Runtime.InteropServices.In] ProtoWriter writer)
	{
		int key = instance.Key;
		// The layout matches the long-keyed entry: the key goes in field 1 unconditionally, and
		// the value goes in field 2 only when it is not null.
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter destination = writer;
		ProtoWriter.WriteInt32(key, destination);
		string value = instance.Value;
		if (value == null)
		{
			return;
		}
		ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
		ProtoWriter.WriteString(value, writer);
	}

	private static KeyValuePair<int, string> Read([System.Runtime.InteropServices.In] KeyValuePair<int, string> instance, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		int key = instance.Key;
		string value = instance.Value;
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (field != 1)
			{
				if (field != 2)
				{
					reader.SkipField();
				}
				else
				{
					string text = reader.ReadString();
					if (text != null)
					{
						value = text;
					}
				}
			}
			else
			{
				key = reader.ReadInt32();
			}
		}
		instance = new KeyValuePair<int, string>(key, value);
		return instance;
	}

	private static void Write([System.Runtime.InteropServices.In] ObjectIdPair instance, [System.Runtime.InteropServices.In] ProtoWriter writer)
	{
		if (instance.GetType() != typeof(ObjectIdPair))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(ObjectIdPair), instance.GetType());
		}
		// Both ids are omitted at zero. For example, the pair (0, 5) writes only field 2 and reads
		// back with FirstId from the constructor.
		long firstId = instance.FirstId;
		if (firstId != 0L)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt64(firstId, writer);
		}
		long secondId = instance.SecondId;
		if (secondId == 0L)
		{
			return;
		}
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt64(secondId, writer);
	}

	/// <summary>
	/// This reader is used through ReadNetObject under key 11 from the feature node, or through
	/// Deserialize key 11. The pair it creates is registered, so later references to it return this
	/// object.
	/// </summary>
	private static ObjectIdPair Read([System.Runtime.InteropServices.In] ObjectIdPair instance, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
			case 1:
			{
				if (instance == null)
				{
					ObjectIdPair created = new ObjectIdPair();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				long firstId = reader.ReadInt64();
				instance.FirstId = firstId;
				break;
			}
			case 2:
			{
				if (instance == null)
				{
					ObjectIdPair created = new ObjectIdPair();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				long secondId = reader.ReadInt64();
				instance.SecondId = secondId;
				break;
			}
			default:
				if (instance == null)
				{
					ObjectIdPair created = new ObjectIdPair();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				reader.SkipField();
				break;
			}
		}
		if (instance == null)
		{
			ObjectIdPair created = new ObjectIdPair();
			ProtoReader.NoteObject(created, reader);
			instance = created;
		}
		return instance;
	}

	private static void Write([System.Runtime.InteropServices.In] KeyValuePair<long, string> instance, [System.Runtime.InteropServices.In] ProtoWriter writer)
	{
		long key = instance.Key;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter destination = writer;
		ProtoWriter.WriteInt64(key, destination);
		string value = instance.Value;
		if (value == null)
		{
			return;
		}
		ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
		ProtoWriter.WriteString(value, writer);
	}

	private static KeyValuePair<long, string> Read([System.Runtime.InteropServices.In] KeyValuePair<long, string> instance, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		long key = instance.Key;
		string value = instance.Value;
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (field != 1)
			{
				if (field != 2)
				{
					reader.SkipField();
				}
				else
				{
					string text = reader.ReadString();
					if (text != null)
					{
						value = text;
					}
				}
			}
			else
			{
				key = reader.ReadInt64();
			}
		}
		instance = new KeyValuePair<long, string>(key, value);
		return instance;
	}

	private static void Write([System.Runtime.InteropServices.In] KeyValuePair<ClientCacheID, long> instance, [System.Runtime.InteropServices.In] ProtoWriter writer)
	{
		ClientCacheID key = instance.Key;
		// A null ClientCacheID key is left out of the entry; the count in field 2 is always
		// written.
		if (key != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			SubItemToken value = ProtoWriter.StartSubItem(key, writer);
			Write(key, writer);
			ProtoWriter.EndSubItem(value, writer);
		}
		long value2 = instance.Value;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter destination = writer;
		ProtoWriter.WriteInt64(value2, destination);
	}

	/// <summary>
	/// The reader starts from the passed pair. With the default pair, an entry missing field 1 gets
	/// a null key, and one missing field 2 gets a count of 0.
	/// </summary>
	private static KeyValuePair<ClientCacheID, long> Read([System.Runtime.InteropServices.In] KeyValuePair<ClientCacheID, long> instance, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		ClientCacheID key = instance.Key;
		long value = instance.Value;
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (field != 1)
			{
				if (field != 2)
				{
					reader.SkipField();
				}
				else
				{
					value = reader.ReadInt64();
				}
			}
			else
			{
				// Passing the current key lets a repeated field 1 merge into the same
				// ClientCacheID instead of starting a new one.
				ClientCacheID existingKey = key;
				SubItemToken token = ProtoReader.StartSubItem(reader);
				ProtoReader source = reader;
				ClientCacheID clientCacheID = Read(existingKey, source);
				ProtoReader.EndSubItem(token, reader);
				if (clientCacheID != null)
				{
					key = clientCacheID;
				}
			}
		}
		instance = new KeyValuePair<ClientCacheID, long>(key, value);
		return instance;
	}

	/// <summary>
	/// Key handling is the same as in the count entry. The value list is written unpacked in field
	/// 2, so a null or empty list writes no field 2 and reads back as null.
	/// </summary>
	private static void Write([System.Runtime.InteropServices.In] KeyValuePair<ClientCacheID, IList<long>> instance, [System.Runtime.InteropServices.In] ProtoWriter writer)
	{
		ClientCacheID key = instance.Key;
		if (key != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			SubItemToken value = ProtoWriter.StartSubItem(key, writer);
			Write(key, writer);
			ProtoWriter.EndSubItem(value, writer);
		}
		IList<long> value2 = instance.Value;
		if (value2 == null)
		{
			return;
		}
		foreach (long current in value2)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter destination = writer;
			ProtoWriter.WriteInt64(current, destination);
		}
	}

	private static KeyValuePair<ClientCacheID, IList<long>> Read([System.Runtime.InteropServices.In] KeyValuePair<ClientCacheID, IList<long>> instance, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		ClientCacheID key = instance.Key;
		IList<long> list = instance.Value;
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
			case 1:
			{
				ClientCacheID existingKey = key;
				SubItemToken token = ProtoReader.StartSubItem(reader);
				ProtoReader source = reader;
				ClientCacheID clientCacheID = Read(existingKey, source);
				ProtoReader.EndSubItem(token, reader);
				if (clientCacheID != null)
				{
					key = clientCacheID;
				}
				break;
			}
			case 2:
			{
				IList<long> original = list;
				if (list == null)
				{
					list = new List<long>();
				}
				if (reader.WireType != WireType.String)
				{
					int fieldNumber = reader.FieldNumber;
					do
					{
						list.Add(reader.ReadInt64());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				else
				{
					SubItemToken token2 = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Variant, reader))
					{
						list.Add(reader.ReadInt64());
					}
					ProtoReader source2 = reader;
					ProtoReader.EndSubItem(token2, source2);
				}
				// The entry owns its list, so a new list replaces the local one only when it was
				// created here.
				IList<long> list2 = (original == list) ? null : list;
				if (list2 != null)
				{
					list = list2;
				}
				break;
			}
			default:
				reader.SkipField();
				break;
			}
		}
		instance = new KeyValuePair<ClientCacheID, IList<long>>(key, list);
		return instance;
	}

	/// <summary>
	/// The key goes first when it is not null. Each inner entry is a field-2 body written by the
	/// ItemBase-keyed pair writer.
	/// </summary>
	private static void Write([System.Runtime.InteropServices.In] KeyValuePair<ClientCacheID, Dictionary<ItemBase, Dictionary<string, string>>> instance, [System.Runtime.InteropServices.In] ProtoWriter writer)
	{
		ClientCacheID key = instance.Key;
		if (key != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			SubItemToken value = ProtoWriter.StartSubItem(key, writer);
			Write(key, writer);
			ProtoWriter.EndSubItem(value, writer);
		}
		Dictionary<ItemBase, Dictionary<string, string>> value2 = instance.Value;
		if (value2 == null)
		{
			return;
		}
		foreach (KeyValuePair<ItemBase, Dictionary<string, string>> current in value2)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			SubItemToken value3 = ProtoWriter.StartSubItem(null, writer);
			ProtoWriter destination = writer;
			Write(current, destination);
			ProtoWriter.EndSubItem(value3, writer);
		}
	}

	/// <summary>
	/// Inner entries are added with ICollection.Add, so two inner entries whose ItemBase keys
	/// compare equal under the dictionary's comparer throw ArgumentException.
	/// </summary>
	private static KeyValuePair<ClientCacheID, Dictionary<ItemBase, Dictionary<string, string>>> Read([System.Runtime.InteropServices.In] KeyValuePair<ClientCacheID, Dictionary<ItemBase, Dictionary<string, string>>> instance, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		ClientCacheID key = instance.Key;
		Dictionary<ItemBase, Dictionary<string, string>> dictionary = instance.Value;
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
			case 1:
			{
				ClientCacheID existingKey = key;
				SubItemToken token = ProtoReader.StartSubItem(reader);
				ProtoReader source = reader;
				ClientCacheID clientCacheID = Read(existingKey, source);
				ProtoReader.EndSubItem(token, reader);
				if (clientCacheID != null)
				{
					key = clientCacheID;
				}
				break;
			}
			case 2:
			{
				Dictionary<ItemBase, Dictionary<string, string>> original = dictionary;
				if (dictionary == null)
				{
					dictionary = new Dictionary<ItemBase, Dictionary<string, string>>();
				}
				int fieldNumber = reader.FieldNumber;
				do
				{
					Dictionary<ItemBase, Dictionary<string, string>> dictionary2 = dictionary;
					SubItemToken token2 = ProtoReader.StartSubItem(reader);
					ProtoReader source2 = reader;
					KeyValuePair<ItemBase, Dictionary<string, string>> current = default(KeyValuePair<ItemBase, Dictionary<string, string>>);
					// Each inner entry starts from a default pair, so its ItemBase key is read as
					// a new object rather than merged into an existing one.
					KeyValuePair<ItemBase, Dictionary<string, string>> item = Read(current, source2);
					ProtoReader.EndSubItem(token2, reader);
					((ICollection<KeyValuePair<ItemBase, Dictionary<string, string>>>)dictionary2).Add(item);
				}
				while (reader.TryReadFieldHeader(fieldNumber));
				Dictionary<ItemBase, Dictionary<string, string>> dictionary3 = (original == dictionary) ? null : dictionary;
				if (dictionary3 != null)
				{
					dictionary = dictionary3;
				}
				break;
			}
			default:
				reader.SkipField();
				break;
			}
		}
		instance = new KeyValuePair<ClientCacheID, Dictionary<ItemBase, Dictionary<string, string>>>(key, dictionary);
		return instance;
	}

	private static void Write([System.Runtime.InteropServices.In] KeyValuePair<NodeImageType, IList<string>> instance, [System.Runtime.InteropServices.In] ProtoWriter writer)
	{
		NodeImageType key = instance.Key;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		NodeImageType nodeImageType = key;
		// Same fixed 0 to 15 mapping as the standalone NodeImageType writer. Both must change
		// together.
		switch (nodeImageType)
		{
		case NodeImageType.PrimaryFeature:
			ProtoWriter.WriteInt32(0, writer);
			break;
		case NodeImageType.SecondaryFeature:
			ProtoWriter.WriteInt32(1, writer);
			break;
		case NodeImageType.ProblemFeature:
			ProtoWriter.WriteInt32(2, writer);
			break;
		case NodeImageType.MissingFeature:
			ProtoWriter.WriteInt32(3, writer);
			break;
		case NodeImageType.VideoFeature:
			ProtoWriter.WriteInt32(4, writer);
			break;
		case NodeImageType.FavoriteFeature:
			ProtoWriter.WriteInt32(5, writer);
			break;
		case NodeImageType.GenericLevel1:
			ProtoWriter.WriteInt32(6, writer);
			break;
		case NodeImageType.GenericLevel2:
			ProtoWriter.WriteInt32(7, writer);
			break;
		case NodeImageType.GenericLevel3:
			ProtoWriter.WriteInt32(8, writer);
			break;
		case NodeImageType.GenericLevel4:
			ProtoWriter.WriteInt32(9, writer);
			break;
		case NodeImageType.GenericLevel5:
			ProtoWriter.WriteInt32(10, writer);
			break;
		case NodeImageType.GenericLevel6:
			ProtoWriter.WriteInt32(11, writer);
			break;
		case NodeImageType.GenericLevel7:
			ProtoWriter.WriteInt32(12, writer);
			break;
		case NodeImageType.GenericLevel8:
			ProtoWriter.WriteInt32(13, writer);
			break;
		case NodeImageType.GenericLevel9:
			ProtoWriter.WriteInt32(14, writer);
			break;
		case NodeImageType.GenericLevel10:
			ProtoWriter.WriteInt32(15, writer);
			break;
		default:
			ProtoWriter.ThrowEnumException(writer, nodeImageType);
			break;
		}
		IList<string> value = instance.Value;
		if (value == null)
		{
			return;
		}
		foreach (string current in value)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter destination = writer;
			ProtoWriter.WriteString(current, destination);
		}
	}

	/// <summary>
	/// The key is decoded from wire values 0 to 15 exactly as in the standalone enum reader. An
	/// unknown value throws instead of defaulting to PrimaryFeature.
	/// </summary>
	private static KeyValuePair<NodeImageType, IList<string>> Read([System.Runtime.InteropServices.In] KeyValuePair<NodeImageType, IList<string>> instance, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		NodeImageType key = instance.Key;
		IList<string> list = instance.Value;
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
			case 1:
			{
				int raw = reader.ReadInt32();
				NodeImageType nodeImageType = NodeImageType.PrimaryFeature;
				switch (raw)
				{
				case 0:
					nodeImageType = NodeImageType.PrimaryFeature;
					break;
				case 1:
					nodeImageType = NodeImageType.SecondaryFeature;
					break;
				case 2:
					nodeImageType = NodeImageType.ProblemFeature;
					break;
				case 3:
					nodeImageType = NodeImageType.MissingFeature;
					break;
				case 4:
					nodeImageType = NodeImageType.VideoFeature;
					break;
				case 5:
					nodeImageType = NodeImageType.FavoriteFeature;
					break;
				case 6:
					nodeImageType = NodeImageType.GenericLevel1;
					break;
				case 7:
					nodeImageType = NodeImageType.GenericLevel2;
					break;
				case 8:
					nodeImageType = NodeImageType.GenericLevel3;
					break;
				case 9:
					nodeImageType = NodeImageType.GenericLevel4;
					break;
				case 10:
					nodeImageType = NodeImageType.GenericLevel5;
					break;
				case 11:
					nodeImageType = NodeImageType.GenericLevel6;
					break;
				case 12:
					nodeImageType = NodeImageType.GenericLevel7;
					break;
				case 13:
					nodeImageType = NodeImageType.GenericLevel8;
					break;
				case 14:
					nodeImageType = NodeImageType.GenericLevel9;
					break;
				case 15:
					nodeImageType = NodeImageType.GenericLevel10;
					break;
				default:
					reader.ThrowEnumException(typeof(NodeImageType), raw);
					break;
				}
				key = nodeImageType;
				break;
			}
			case 2:
			{
				IList<string> original = list;
				if (list == null)
				{
					list = new List<string>();
				}
				// Id strings are read unpacked, one per field-2 header. Strings have no packed
				// form, so no WireType branch is needed.
				int fieldNumber = reader.FieldNumber;
				do
				{
					list.Add(reader.ReadString());
				}
				while (reader.TryReadFieldHeader(fieldNumber));
				IList<string> list2 = (original == list) ? null : list;
				if (list2 != null)
				{
					list = list2;
				}
				break;
			}
			default:
				reader.SkipField();
				break;
			}
		}
		instance = new KeyValuePair<NodeImageType, IList<string>>(key, list);
		return instance;
	}

	private static void Write([System.Runtime.InteropServices.In] KeyValuePair<TechnicalDocType, string> instance, [System.Runtime.InteropServices.In] ProtoWriter writer)
	{
		TechnicalDocType key = instance.Key;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		TechnicalDocType technicalDocType = key;
		// Wire values 0 to 6 for TechnicalDocType must stay in step with the standalone writer and
		// both readers.
		switch (technicalDocType)
		{
		case TechnicalDocType.Generic:
			ProtoWriter.WriteInt32(0, writer);
			break;
		case TechnicalDocType.Insert:
			ProtoWriter.WriteInt32(1, writer);
			break;
		case TechnicalDocType.Holder:
			ProtoWriter.WriteInt32(2, writer);
			break;
		case TechnicalDocType.Assembly:
			ProtoWriter.WriteInt32(3, writer);
			break;
		case TechnicalDocType.Attachment:
			ProtoWriter.WriteInt32(4, writer);
			break;
		case TechnicalDocType.Manual:
			ProtoWriter.WriteInt32(5, writer);
			break;
		case TechnicalDocType.Brochure:
			ProtoWriter.WriteInt32(6, writer);
			break;
		default:
			ProtoWriter.ThrowEnumException(writer, technicalDocType);
			break;
		}
		string value = instance.Value;
		if (value == null)
		{
			return;
		}
		ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
		ProtoWriter.WriteString(value, writer);
	}

	/// <summary>
	/// This reader mirrors the writer. Field 1 is decoded through the 0 to 6 table, and field 2
	/// keeps the previous value when ReadString returns null.
	/// </summary>
	private static KeyValuePair<TechnicalDocType, string> Read([System.Runtime.InteropServices.In] KeyValuePair<TechnicalDocType, string> instance, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		TechnicalDocType key = instance.Key;
		string value = instance.Value;
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
			case 1:
			{
				int raw = reader.ReadInt32();
				TechnicalDocType technicalDocType = TechnicalDocType.Generic;
				switch (raw)
				{
				case 0:
					technicalDocType = TechnicalDocType.Generic;
					break;
				case 1:
					technicalDocType = TechnicalDocType.Insert;
					break;
				case 2:
					technicalDocType = TechnicalDocType.Holder;
					break;
				case 3:
					technicalDocType = TechnicalDocType.Assembly;
					break;
				case 4:
					technicalDocType = TechnicalDocType.Attachment;
					break;
				case 5:
					technicalDocType = TechnicalDocType.Manual;
					break;
				case 6:
					technicalDocType = TechnicalDocType.Brochure;
					break;
				default:
					reader.ThrowEnumException(typeof(TechnicalDocType), raw);
					break;
				}
				key = technicalDocType;
				break;
			}
			case 2:
			{
				string text = reader.ReadString();
				if (text != null)
				{
					value = text;
				}
				break;
			}
			default:
				reader.SkipField();
				break;
			}
		}
		instance = new KeyValuePair<TechnicalDocType, string>(key, value);
		return instance;
	}

	/// <summary>
	/// Items go out unpacked, one field-1 entry per value; the reader also accepts the packed form.
	/// </summary>
	private static void Write([System.Runtime.InteropServices.In] ClientCacheID instance, [System.Runtime.InteropServices.In] ProtoWriter writer)
	{
		if (instance.GetType() != typeof(ClientCacheID))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(ClientCacheID), instance.GetType());
		}
		List<long> items = instance.Items;
		if (items != null)
		{
			foreach (long current in items)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter destination = writer;
				ProtoWriter.WriteInt64(current, destination);
			}
		}
		// Both strings are omitted when null, but an empty string is still written.
		string filterWhereClause = instance.FilterWhereClause;
		if (filterWhereClause != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(filterWhereClause, writer);
		}
		string queryContextString = instance.QueryContextString;
		if (queryContextString == null)
		{
			return;
		}
		ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
		ProtoWriter.WriteString(queryContextString, writer);
	}

	/// <summary>
	/// This reader is called from the cache pair readers with the current key, or through
	/// Deserialize key 18. Items is appended to when the object already holds a list, so merging
	/// into an existing ClientCacheID extends Items rather than replacing it.
	/// </summary>
	private static ClientCacheID Read([System.Runtime.InteropServices.In] ClientCacheID instance, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
			case 1:
			{
				if (instance == null)
				{
					ClientCacheID created = new ClientCacheID();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				List<long> list = instance.Items;
				List<long> original = list;
				if (list == null)
				{
					list = new List<long>();
				}
				// For packed input, one field-1 body holding the varints 3 and 4 appends [3, 4].
				// The writer's unpacked form, two field-1 headers, gives the same list.
				if (reader.WireType != WireType.String)
				{
					int fieldNumber = reader.FieldNumber;
					do
					{
						list.Add(reader.ReadInt64());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				else
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Variant, reader))
					{
						list.Add(reader.ReadInt64());
					}
					ProtoReader source = reader;
					ProtoReader.EndSubItem(token, source);
				}
				List<long> list2 = (original == list) ? null : list;
				if (list2 != null)
				{
					instance.Items = list2;
				}
				break;
			}
			case 2:
			{
				if (instance == null)
				{
					ClientCacheID created = new ClientCacheID();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				// FilterWhereClause and QueryContextString keep their previous values when
				// ReadString returns null.
				string filterWhereClause = reader.ReadString();
				if (filterWhereClause != null)
				{
					instance.FilterWhereClause = filterWhereClause;
				}
				break;
			}
			case 3:
			{
				if (instance == null)
				{
					ClientCacheID created = new ClientCacheID();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				string queryContextString = reader.ReadString();
				if (queryContextString != null)
				{
					instance.QueryContextString = queryContextString;
				}
				break;
			}
			default:
				if (instance == null)
				{
					ClientCacheID created = new ClientCacheID();
					ProtoReader.NoteObject(created, reader);
					instance = created;
				}
				reader.SkipField();
				break;
			}
		}
		if (instance == null)
		{
			ClientCacheID created = new ClientCacheID();
			ProtoReader.NoteObject(created, reader);
			instance = created;
		}
		return instance;
	}

	private static void Write([System.Runtime.InteropServices.In] KeyValuePair<ItemBase, Dictionary<string, string>> instance, [System.Runtime.InteropServices.In] ProtoWriter writer)
	{
		ItemBase key = instance.Key;
		// The callout key is written through the ItemBase writer, so a tree node used as a key
		// keeps its subtype.
		if ((object)key != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			SubItemToken value = ProtoWriter.StartSubItem(key, writer);
			Write(key, writer);
			ProtoWriter.EndSubItem(value, writer);
		}
		Dictionary<string, string> value2 = instance.Value;
		if (value2 == null)
		{
			return;
		}
		// Inner string pairs go out in dictionary order, each as a field-2 body. The string pair
		// writer leaves out a null key or value inside them.
		foreach (KeyValuePair<string, string> current in value2)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			SubItemToken value3 = ProtoWriter.StartSubItem(null, writer);
			ProtoWriter destination = writer;
			Write(current, destination);
			ProtoWriter.EndSubItem(value3, writer);
		}
	}

	/// <summary>
	/// The key is read inline through the ItemBase reader, without reference keys. Each entry
	/// therefore gets its own ItemBase object, even where the writer used one shared node.
	/// </summary>
	private static KeyValuePair<ItemBase, Dictionary<string, string>> Read([System.Runtime.InteropServices.In] KeyValuePair<ItemBase, Dictionary<string, string>> instance, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		ItemBase key = instance.Key;
		Dictionary<string, string> dictionary = instance.Value;
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
			case 1:
			{
				ItemBase existingKey = key;
				SubItemToken token = ProtoReader.StartSubItem(reader);
				ProtoReader source = reader;
				ItemBase itemBase = Read(existingKey, source);
				ProtoReader.EndSubItem(token, reader);
				if ((object)itemBase != null)
				{
					key = itemBase;
				}
				break;
			}
			case 2:
			{
				Dictionary<string, string> original = dictionary;
				if (dictionary == null)
				{
					dictionary = new Dictionary<string, string>();
				}
				int fieldNumber = reader.FieldNumber;
				do
				{
					Dictionary<string, string> dictionary2 = dictionary;
					SubItemToken token2 = ProtoReader.StartSubItem(reader);
					ProtoReader source2 = reader;
					KeyValuePair<string, string> current = default(KeyValuePair<string, string>);
					KeyValuePair<string, string> item = Read(current, source2);
					ProtoReader.EndSubItem(token2, reader);
					((ICollection<KeyValuePair<string, string>>)dictionary2).Add(item);
				}
				while (reader.TryReadFieldHeader(fieldNumber));
				Dictionary<string, string> dictionary3 = (original == dictionary) ? null : dictionary;
				if (dictionary3 != null)
				{
					dictionary = dictionary3;
				}
				break;
			}
			default:
				reader.SkipField();
				break;
			}
		}
		instance = new KeyValuePair<ItemBase, Dictionary<string, string>>(key, dictionary);
		return instance;
	}

	/// <summary>
	/// This is the standalone counterpart of the entry writer's table. For example, Manual is
	/// written as 5 and read back from 5.
	/// </summary>
	private static void Write([System.Runtime.InteropServices.In] TechnicalDocType instance, [System.Runtime.InteropServices.In] ProtoWriter writer)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		switch (instance)
		{
		case TechnicalDocType.Generic:
			ProtoWriter.WriteInt32(0, writer);
			return;
		case TechnicalDocType.Insert:
			ProtoWriter.WriteInt32(1, writer);
			return;
		case TechnicalDocType.Holder:
			ProtoWriter.WriteInt32(2, writer);
			return;
		case TechnicalDocType.Assembly:
			ProtoWriter.WriteInt32(3, writer);
			return;
		case TechnicalDocType.Attachment:
			ProtoWriter.WriteInt32(4, writer);
			return;
		case TechnicalDocType.Manual:
			ProtoWriter.WriteInt32(5, writer);
			return;
		case TechnicalDocType.Brochure:
			ProtoWriter.WriteInt32(6, writer);
			return;
		default:
			ProtoWriter.ThrowEnumException(writer, instance);
			return;
		}
	}

	private static TechnicalDocType Read([System.Runtime.InteropServices.In] TechnicalDocType instance, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		// Like the NodeImageType reader, this reads the value at the current field. Values outside
		// 0 to 6 throw from ThrowEnumException.
		int raw = reader.ReadInt32();
		TechnicalDocType result = TechnicalDocType.Generic;
		switch (raw)
		{
		case 0:
			result = TechnicalDocType.Generic;
			break;
		case 1:
			result = TechnicalDocType.Insert;
			break;
		case 2:
			result = TechnicalDocType.Holder;
			break;
		case 3:
			result = TechnicalDocType.Assembly;
			break;
		case 4:
			result = TechnicalDocType.Attachment;
			break;
		case 5:
			result = TechnicalDocType.Manual;
			break;
		case 6:
			result = TechnicalDocType.Brochure;
			break;
		default:
			reader.ThrowEnumException(typeof(TechnicalDocType), raw);
			break;
		}
		return result;
	}

	/// <summary>
	/// A null key or value is left out and reads back as null.
	/// </summary>
	private static void Write([System.Runtime.InteropServices.In] KeyValuePair<string, string> instance, [System.Runtime.InteropServices.In] ProtoWriter writer)
	{
		string key = instance.Key;
		if (key != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(key, writer);
		}
		string value = instance.Value;
		if (value == null)
		{
			return;
		}
		ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
		ProtoWriter.WriteString(value, writer);
	}

	private static KeyValuePair<string, string> Read([System.Runtime.InteropServices.In] KeyValuePair<string, string> instance, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		// The reader starts from the passed pair, so with the default pair an absent field 1 or 2
		// stays null, matching what the writer omits.
		string key = instance.Key;
		string value = instance.Value;
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
			case 1:
			{
				string text = reader.ReadString();
				if (text != null)
				{
					key = text;
				}
				break;
			}
			case 2:
			{
				string text2 = reader.ReadString();
				if (text2 != null)
				{
					value = text2;
				}
				break;
			}
			default:
				reader.SkipField();
				break;
			}
		}
		instance = new KeyValuePair<string, string>(key, value);
		return instance;
	}

	/// <summary>
	/// Subtypes map to the key of their root type: trees to 5 (ClientTree) and nodes to 6
	/// (ItemBase). Serialization then always enters at the root writer, which emits the nested
	/// subtype wrapper the reader needs to rebuild the right concrete type. The capacity of 22
	/// matches the entry count.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<Type, int> knownTypes = new Dictionary<System.Type, int>(22)
	{
		{
			typeof(ClientIToolProductTree),
			5
		},
		{
			typeof(ClientFeatureTree),
			5
		},
		{
			typeof(ClientTreeNode),
			6
		},
		{
			typeof(ClientFeatureTreeNode),
			6
		},
		{
			typeof(ClientToolProductTreeNode),
			6
		},
		{
			typeof(ClientTree),
			5
		},
		{
			typeof(ItemBase),
			6
		},
		{
			typeof(NodeImageType),
			7
		},
		{
			typeof(TypedProperty),
			8
		},
		{
			typeof(KeyValuePair<long, ClientFeatureTreeNode>),
			9
		},
		{
			typeof(KeyValuePair<int, string>),
			10
		},
		{
			typeof(ObjectIdPair),
			11
		},
		{
			typeof(KeyValuePair<long, string>),
			12
		},
		{
			typeof(KeyValuePair<ClientCacheID, long>),
			13
		},
		{
			typeof(KeyValuePair<ClientCacheID, IList<long>>),
			14
		},
		{
			typeof(KeyValuePair<ClientCacheID, Dictionary<ItemBase, Dictionary<string, string>>>),
			15
		},
		{
			typeof(KeyValuePair<NodeImageType, IList<string>>),
			16
		},
		{
			typeof(KeyValuePair<TechnicalDocType, string>),
			17
		},
		{
			typeof(ClientCacheID),
			18
		},
		{
			typeof(KeyValuePair<ItemBase, Dictionary<string, string>>),
			19
		},
		{
			typeof(TechnicalDocType),
			20
		},
		{
			typeof(KeyValuePair<string, string>),
			21
		}
	};

	/// <summary>
	/// Returning -1 tells protobuf-net this model does not handle the type. Any type missing from
	/// knownTypes cannot be serialized through this model.
	/// </summary>
	protected override int GetKeyImpl([System.Runtime.InteropServices.In] System.Type type)
	{
		int result;
		// The lookup is by exact Type, so a subclass that is not listed gets -1 even when its base
		// is listed.
		if (ProtobufCacheSerializer.knownTypes.TryGetValue(type, out result))
		{
			return result;
		}
		return -1;
	}

	/// <summary>
	/// Keys follow the order of the Deserialize switch. GetKeyImpl only ever hands out the root
	/// keys 5 and 6 for the tree and node types, plus the keys 7 to 21.
	/// </summary>
	protected override void Serialize([System.Runtime.InteropServices.In] int key, [System.Runtime.InteropServices.In] object value, [System.Runtime.InteropServices.In] ProtoWriter writer)
	{
		// For example, a ClientFeatureTreeNode has key 6. It is cast to ItemBase and written
		// through field 60 and wrapper 33 before its ID.
		switch (key)
		{
		case 0:
			// Keys 0 to 4 call the subtype writers directly, so the output has no wrapper and no
			// base fields. Deserialize's keys 0 to 4 read that same layout.
			Write((ClientIToolProductTree)value, writer);
			return;
		case 1:
			Write((ClientFeatureTree)value, writer);
			return;
		case 2:
			Write((ClientTreeNode)value, writer);
			return;
		case 3:
			Write((ClientFeatureTreeNode)value, writer);
			return;
		case 4:
			Write((ClientToolProductTreeNode)value, writer);
			return;
		case 5:
			Write((ClientTree)value, writer);
			return;
		case 6:
			Write((ItemBase)value, writer);
			return;
		case 7:
			Write((NodeImageType)value, writer);
			return;
		case 8:
			Write((TypedProperty)value, writer);
			return;
		case 9:
			Write((KeyValuePair<long, ClientFeatureTreeNode>)value, writer);
			return;
		case 10:
			Write((KeyValuePair<int, string>)value, writer);
			return;
		case 11:
			Write((ObjectIdPair)value, writer);
			return;
		case 12:
			Write((KeyValuePair<long, string>)value, writer);
			return;
		case 13:
			Write((KeyValuePair<ClientCacheID, long>)value, writer);
			return;
		case 14:
			Write((KeyValuePair<ClientCacheID, IList<long>>)value, writer);
			return;
		case 15:
			Write((KeyValuePair<ClientCacheID, Dictionary<ItemBase, Dictionary<string, string>>>)value, writer);
			return;
		case 16:
			Write((KeyValuePair<NodeImageType, IList<string>>)value, writer);
			return;
		case 17:
			Write((KeyValuePair<TechnicalDocType, string>)value, writer);
			return;
		case 18:
			Write((ClientCacheID)value, writer);
			return;
		case 19:
			Write((KeyValuePair<ItemBase, Dictionary<string, string>>)value, writer);
			return;
		case 20:
			Write((TechnicalDocType)value, writer);
			return;
		case 21:
			Write((KeyValuePair<string, string>)value, writer);
			return;
		// An unknown key writes nothing and raises no error.
		default:
			return;
		}
	}

	/// <summary>
	/// Each key must map to the reader of the same type as the writer in Serialize, or data is read
	/// under the wrong layout.
	/// </summary>
	protected override object Deserialize([System.Runtime.InteropServices.In] int key, [System.Runtime.InteropServices.In] object value, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		// value is the existing object to merge into, or null when a new one is wanted. Reference
		// types are cast directly, while enums and pairs go through the boxed helpers because null
		// cannot be unboxed.
		switch (key)
		{
		case 0:
			return ProtobufCacheSerializer.Read((ClientIToolProductTree)value, reader);
		case 1:
			return ProtobufCacheSerializer.Read((ClientFeatureTree)value, reader);
		case 2:
			return ProtobufCacheSerializer.Read((ClientTreeNode)value, reader);
		case 3:
			return ProtobufCacheSerializer.Read((ClientFeatureTreeNode)value, reader);
		case 4:
			return ProtobufCacheSerializer.Read((ClientToolProductTreeNode)value, reader);
		case 5:
			return ProtobufCacheSerializer.Read((ClientTree)value, reader);
		case 6:
			return ProtobufCacheSerializer.Read((ItemBase)value, reader);
		case 7:
			return ProtobufCacheSerializer.ReadBoxedNodeImageType(value, reader);
		case 8:
			return ProtobufCacheSerializer.Read((TypedProperty)value, reader);
		case 9:
			return ProtobufCacheSerializer.ReadBoxedFeatureTreeNodeEntry(value, reader);
		case 10:
			return ProtobufCacheSerializer.ReadBoxedIntStringEntry(value, reader);
		case 11:
			return ProtobufCacheSerializer.Read((ObjectIdPair)value, reader);
		case 12:
			return ProtobufCacheSerializer.ReadBoxedLongStringEntry(value, reader);
		case 13:
			return ProtobufCacheSerializer.ReadBoxedCacheChildCountEntry(value, reader);
		case 14:
			return ProtobufCacheSerializer.ReadBoxedCacheChildItemsEntry(value, reader);
		case 15:
			return ProtobufCacheSerializer.ReadBoxedCacheCalloutEntry(value, reader);
		case 16:
			return ProtobufCacheSerializer.ReadBoxedImageTypeEntry(value, reader);
		case 17:
			return ProtobufCacheSerializer.ReadBoxedTechnicalDocEntry(value, reader);
		case 18:
			return ProtobufCacheSerializer.Read((ClientCacheID)value, reader);
		case 19:
			return ProtobufCacheSerializer.ReadBoxedItemCalloutEntry(value, reader);
		case 20:
			return ProtobufCacheSerializer.ReadBoxedTechnicalDocType(value, reader);
		case 21:
			return ProtobufCacheSerializer.ReadBoxedStringStringEntry(value, reader);
		default:
			// An unknown key reads nothing and returns null.
			return null;
		}
	}

	/// <summary>
	/// A boxed value arrives as null when nothing exists yet. PrimaryFeature is only the starting
	/// value, because the reader replaces it with the decoded one.
	/// </summary>
	private static object ReadBoxedNodeImageType([System.Runtime.InteropServices.In] object value, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		if (value != null)
		{
			return ProtobufCacheSerializer.Read((NodeImageType)value, reader);
		}
		return ProtobufCacheSerializer.Read(NodeImageType.PrimaryFeature, reader);
	}

	/// <summary>
	/// For value-type entries, null becomes the default pair, meaning a zero key and a null node
	/// until fields arrive.
	/// </summary>
	private static object ReadBoxedFeatureTreeNodeEntry([System.Runtime.InteropServices.In] object value, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		if (value != null)
		{
			return ProtobufCacheSerializer.Read((KeyValuePair<long, ClientFeatureTreeNode>)value, reader);
		}
		return ProtobufCacheSerializer.Read(default(KeyValuePair<long, ClientFeatureTreeNode>), reader);
	}

	/// <summary>
	/// The int-keyed string pair follows the same pattern. An existing boxed pair is unboxed and
	/// read into, and null becomes the default pair with key 0 and a null string.
	/// </summary>
	private static object ReadBoxedIntStringEntry([System.Runtime.InteropServices.In] object value, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		if (value != null)
		{
			// Unboxing requires the exact type, so a boxed pair of any other type throws
			// InvalidCastException here.
			return ProtobufCacheSerializer.Read((KeyValuePair<int, string>)value, reader);
		}
		return ProtobufCacheSerializer.Read(default(KeyValuePair<int, string>), reader);
	}

	/// <summary>
	/// The long-keyed string pair follows the same rule, and with null input the key starts at 0.
	/// </summary>
	private static object ReadBoxedLongStringEntry([System.Runtime.InteropServices.In] object value, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		if (value != null)
		{
			return ProtobufCacheSerializer.Read((KeyValuePair<long, string>)value, reader);
		}
		return ProtobufCacheSerializer.Read(default(KeyValuePair<long, string>), reader);
	}

	/// <summary>
	/// With null input, the ClientCacheID key starts as null and the count as 0 until fields
	/// arrive.
	/// </summary>
	private static object ReadBoxedCacheChildCountEntry([System.Runtime.InteropServices.In] object value, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		if (value != null)
		{
			return ProtobufCacheSerializer.Read((KeyValuePair<ClientCacheID, long>)value, reader);
		}
		return ProtobufCacheSerializer.Read(default(KeyValuePair<ClientCacheID, long>), reader);
	}

	/// <summary>
	/// With null input, both the key and the id list start null. The list is created only if field
	/// 2 is present.
	/// </summary>
	private static object ReadBoxedCacheChildItemsEntry([System.Runtime.InteropServices.In] object value, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		if (value != null)
		{
			return ProtobufCacheSerializer.Read((KeyValuePair<ClientCacheID, IList<long>>)value, reader);
		}
		return ProtobufCacheSerializer.Read(default(KeyValuePair<ClientCacheID, IList<long>>), reader);
	}

	/// <summary>
	/// With null input, the key and the inner dictionary start null. The dictionary is created on
	/// the first field-2 entry.
	/// </summary>
	private static object ReadBoxedCacheCalloutEntry([System.Runtime.InteropServices.In] object value, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		if (value != null)
		{
			return ProtobufCacheSerializer.Read((KeyValuePair<ClientCacheID, Dictionary<ItemBase, Dictionary<string, string>>>)value, reader);
		}
		return ProtobufCacheSerializer.Read(default(KeyValuePair<ClientCacheID, Dictionary<ItemBase, Dictionary<string, string>>>), reader);
	}

	/// <summary>
	/// The default pair starts with the enum's numeric 0 as its key and a null list. A stored field
	/// 1 replaces the key.
	/// </summary>
	private static object ReadBoxedImageTypeEntry([System.Runtime.InteropServices.In] object value, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		if (value != null)
		{
			return ProtobufCacheSerializer.Read((KeyValuePair<NodeImageType, IList<string>>)value, reader);
		}
		return ProtobufCacheSerializer.Read(default(KeyValuePair<NodeImageType, IList<string>>), reader);
	}

	/// <summary>
	/// The default pair starts with numeric 0 as its TechnicalDocType key and a null URL string.
	/// </summary>
	private static object ReadBoxedTechnicalDocEntry([System.Runtime.InteropServices.In] object value, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		if (value != null)
		{
			return ProtobufCacheSerializer.Read((KeyValuePair<TechnicalDocType, string>)value, reader);
		}
		return ProtobufCacheSerializer.Read(default(KeyValuePair<TechnicalDocType, string>), reader);
	}

	/// <summary>
	/// With null input, both the ItemBase key and the string dictionary start null.
	/// </summary>
	private static object ReadBoxedItemCalloutEntry([System.Runtime.InteropServices.In] object value, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		if (value != null)
		{
			return ProtobufCacheSerializer.Read((KeyValuePair<ItemBase, Dictionary<string, string>>)value, reader);
		}
		return ProtobufCacheSerializer.Read(default(KeyValuePair<ItemBase, Dictionary<string, string>>), reader);
	}

	/// <summary>
	/// Generic is only the starting value, because the reader replaces it with the decoded value or
	/// throws.
	/// </summary>
	private static object ReadBoxedTechnicalDocType([System.Runtime.InteropServices.In] object value, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		if (value != null)
		{
			return ProtobufCacheSerializer.Read((TechnicalDocType)value, reader);
		}
		return ProtobufCacheSerializer.Read(TechnicalDocType.Generic, reader);
	}

	/// <summary>
	/// With null input, both strings start null, so an entry with neither field reads back as a
	/// pair of nulls.
	/// </summary>
	private static object ReadBoxedStringStringEntry([System.Runtime.InteropServices.In] object value, [System.Runtime.InteropServices.In] ProtoReader reader)
	{
		if (value != null)
		{
			return ProtobufCacheSerializer.Read((KeyValuePair<string, string>)value, reader);
		}
		return ProtobufCacheSerializer.Read(default(KeyValuePair<string, string>), reader);
	}
}
