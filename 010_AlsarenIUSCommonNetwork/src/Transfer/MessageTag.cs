/*
 * Identifies a kind of message by an integer id and a transfer type, and keeps one static registry
 * of known tags keyed by id. Equality and hashing use only Id and TransferType, so Description
 * never affects comparison. GetBuffer writes the tag as two 4-byte integers for sending.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Network.Transfer {
    public class MessageTag : IEquatable<MessageTag> {
        /// <summary>
        /// Keyed by Id alone, so two tags that share an Id but differ in TransferType cannot both
        /// be registered.
        /// </summary>
        private static readonly Dictionary<int, MessageTag> RegisterdTags = new Dictionary<int, MessageTag>();
        public int Id { get; }
        public string Description { get; }
        public TransferType TransferType { get; }

        private MessageTag() {
            
        }
        
        public MessageTag(int id, string description, TransferType type) : this() {
            TransferType = type;
            Description = description;
            Id = id;
        }

        /// <summary>
        /// Returns null when the id was never registered, because TryGetValue leaves the out value
        /// at its default.
        /// </summary>
        public static MessageTag GetRegisteredTag(int tagId) {
            RegisterdTags.TryGetValue(tagId, out var tag);
            return tag;
        }

        public static bool ContainTag(int tagId) {
            return RegisterdTags.ContainsKey(tagId);
        }
        
        /// <summary>
        /// The first tag registered for an Id wins; a later one with the same Id is ignored and
        /// false is returned.
        /// </summary>
        public static bool RegisterTag(MessageTag tag) {
            if (!RegisterdTags.ContainsKey(tag.Id)) {
                RegisterdTags.Add(tag.Id, tag);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Id comes first, then TransferType, each as 4 bytes in the machine's byte order; on a
        /// little-endian machine Id 5 becomes 05 00 00 00.
        /// </summary>
        public IBuffer GetBuffer() {
            var composit = new CompositBuffer();

            composit.Add(new ByteBuffer(BitConverter.GetBytes(Id)));
            composit.Add(new ByteBuffer(BitConverter.GetBytes((int) TransferType)));
            return composit;
        }
        
        public bool Equals(MessageTag other) {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Id == other.Id && TransferType == other.TransferType;
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((MessageTag) obj);
        }

        public override int GetHashCode() {
            unchecked {
                // For example, Id 2 and TransferType 1 give 794 ^ 1 = 795; unchecked lets a large
                // Id wrap instead of throwing.
                return (Id * 397) ^ (int) TransferType;
            }
        }

        public static bool operator ==(MessageTag left, MessageTag right) {
            // The static object.Equals returns true for two nulls and false for one null before it
            // calls the override.
            return Equals(left, right);
        }

        public static bool operator !=(MessageTag left, MessageTag right) {
            return !Equals(left, right);
        }

        public override string ToString() {
            return $"[{TransferType}]{Description},TagId:{Id}";
        }
    }
}
